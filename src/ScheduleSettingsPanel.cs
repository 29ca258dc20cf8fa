/*
 * Hosts a calendar control for editing a schedule, together with a read-only summary box and a
 * restore button. Constructors set the start date and then subscribe to the calendar's
 * date-changed, changed and changing events. A change that is about to happen is confirmed or
 * refused by dialog. After the calendar changes, the panel re-raises the change to its own
 * subscribers, enables Restore only while the calendar reports unsaved changes, and rebuilds the
 * summary. Restore undoes the changes after confirmation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

public sealed class ScheduleSettingsPanel : UserControl, DataSourceBase
{
    /// <summary>
    /// Subscribers get the calendar's changed notifications, and also a notification after a
    /// restore.
    /// </summary>
    private ChangedHandler _Changed;

    private IContainer components;
    private Label Setter;
    private CalendarControl _Calendar;
    private GroupPanel Group;
    private Button Restore;
    private TextBox InfoBox;

    /// <summary>
    /// Without a date, the calendar starts one month after the current date.
    /// </summary>
    public ScheduleSettingsPanel()
    {
        InitializeSettings();

        DateTime startUp = DateTime.Now;
        startUp = startUp.AddMonths(1);

        StartCalendar(startUp);
        UpdateInfoText();
    }

    public ScheduleSettingsPanel(DateTime value)
    {
        InitializeSettings();
        StartCalendar(value);
        UpdateInfoText();
    }

    /// <summary>
    /// Lock-free subscription. The combined delegate is published only if the field still holds the
    /// value it was built from, so a concurrent add or remove makes the loop retry instead of being
    /// lost.
    /// </summary>
    public void AddChanged(ChangedHandler value)
    {
        ChangedHandler startValue = _Changed;

        ChangedHandler lastValue;

        do
        {
            lastValue = startValue;
            ChangedHandler newValue = (ChangedHandler)Delegate.Combine(lastValue, value);
            startValue = System.Threading.Interlocked.CompareExchange(ref _Changed, newValue, lastValue);
        }
        while (startValue != lastValue);
    }

    /// <summary>
    /// Same compare-and-swap retry as AddChanged, but using Delegate.Remove.
    /// </summary>
    public void RemoveChanged(ChangedHandler value)
    {
        ChangedHandler startValue = _Changed;

        ChangedHandler lastValue;

        do
        {
            lastValue = startValue;
            ChangedHandler newValue = (ChangedHandler)Delegate.Remove(lastValue, value);
            startValue = System.Threading.Interlocked.CompareExchange(ref _Changed, newValue, lastValue);
        }
        while (startValue != lastValue);
    }

    public void SetTitle(string value)
    {
        Setter.Text = value;
    }

    /// <summary>
    /// These members pass straight through to the hosted calendar. The period is read from and
    /// written to the calendar object the control returns.
    /// </summary>
    public Calendar GetScheduleData()
    {
        return _Calendar.GetCalendar();
    }

    public CommandItem GetPeriod()
    {
        return _Calendar.GetCalendar().GetPeriod();
    }

    public void SetPeriod(CommandItem value)
    {
        _Calendar.GetCalendar().SetPeriod(value);
    }

    public CalendarView GetViewMode()
    {
        return _Calendar.GetViewMode();
    }

    public void SetViewMode(CalendarView value)
    {
        _Calendar.SetViewMode(value);
    }

    public bool IsAvailable()
    {
        return _Calendar.IsAvailable();
    }

    public string DisplayText()
    {
        return _Calendar.DisplayText();
    }

    /// <summary>
    /// InitializeSettings creates Restore disabled. This enables it if the calendar already has
    /// changes when the panel loads. Colours come from the application settings.
    /// </summary>
    private void ScheduleSettingsPanel_Load(object sender, EventArgs e)
    {
        this.BackColor = Grafik.Properties.Settings.Default.BackColor;
        InfoBox.BackColor = Grafik.Properties.Settings.Default.WorkColor;

        if (_Calendar.IsChanged())
        {
            this.Restore.Enabled = true;
        }
    }

    /// <summary>
    /// Does nothing unless the calendar reports changes. After the user confirms, it undoes the
    /// changes, notifies subscribers, refreshes the summary and disables the button again.
    /// </summary>
    private void Restore_Click(object sender, EventArgs e)
    {
        if (_Calendar.IsChanged())
        {
            DialogResult mm = MessageBoxHelper.Show(this.Parent, FormStartPosition.CenterParent, StringResources.GetString(563459765), StringResources.GetString(563570537), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (mm == DialogResult.Yes)
            {
                _Calendar.Undo();

                if (_Changed != null)
                {
                    // The calendar control is the sender and the event arguments are null, so
                    // Changed subscribers must accept a null argument.
                    _Changed(_Calendar, null);
                }

                UpdateInfoText();

                this.Restore.Enabled = false;
            }
        }
    }

    /// <summary>
    /// Decides whether a pending change goes ahead. When total differs from balance, the user is
    /// asked and answering No cancels. When they are equal, only an information box is shown and rr
    /// stays No, so the change is always cancelled. For example, total 10 with balance 7 asks the
    /// user; total 10 with balance 10 refuses.
    /// </summary>
    private void Calendar_Changing(object sender, ChangingEventArgs e)
    {
        DialogResult rr = System.Windows.Forms.DialogResult.No;
        if (e.GetTotal() != e.GetBalance())
        {
            rr = MessageBoxHelper.Show(this.Parent, System.Windows.Forms.FormStartPosition.CenterParent, StringResources.GetString(563460035), StringResources.GetString(563570537), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
        }
        else
        {
            MessageBoxHelper.Show(this.Parent, System.Windows.Forms.FormStartPosition.CenterParent, StringResources.GetString(563458266), StringResources.GetString(563570537), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        if (rr == DialogResult.No)
        {
            e.SetCancel(true);
        }
    }

    /// <summary>
    /// Re-raises the change with the original sender and arguments, then sets Restore to match
    /// whether the calendar still has changes.
    /// </summary>
    private void Calendar_Changed(object sender, ChangingEventArgs e)
    {
        if (_Changed != null)
        {
            _Changed(sender, e);
        }

        if (_Calendar.IsChanged())
        {
            this.Restore.Enabled = true;
        }
        else
        {
            this.Restore.Enabled = false;
        }

        UpdateInfoText();
    }

    /// <summary>
    /// Also runs when only the shown date changes. Restore and the summary follow the calendar's
    /// changed state in the same way as after an edit.
    /// </summary>
    private void Calendar_DateChanged(object sender)
    {
        if (_Calendar.IsChanged())
        {
            this.Restore.Enabled = true;
        }
        else
        {
            this.Restore.Enabled = false;
        }

        UpdateInfoText();
    }

    private void UpdateInfoText()
    {
        InfoBox.Text = GetText();
    }

    /// <summary>
    /// Summary text: a heading, two blank lines, the first value, a blank line, a subheading, and
    /// three more value lines. Each value is cast to int before it is formatted with a sign. The
    /// last line is added without a line break, so the text box ends with no empty line.
    /// </summary>
    private string GetText()
    {
        StringBuilder sb = new StringBuilder(StringResources.GetString(563429788));
        sb.AppendLine();
        sb.AppendLine();
        sb.AppendLine(StringResources.GetString(563429749) + LeaveRequestForm.FormatSignedNumber((int)_Calendar.GetFirstValue()));
        sb.AppendLine();
        sb.AppendLine(StringResources.GetString(563429738));
        sb.AppendLine(StringResources.GetString(563429705) + LeaveRequestForm.FormatSignedNumber((int)_Calendar.GetSecondValue()));
        sb.AppendLine(StringResources.GetString(563429670) + LeaveRequestForm.FormatSignedNumber((int)_Calendar.GetThirdValue()));
        sb.Append(StringResources.GetString(563429633) + LeaveRequestForm.FormatSignedNumber((int)_Calendar.GetFourthValue()));

        return sb.ToString();
    }

    /// <summary>
    /// Replaces the fixed start date set in InitializeSettings. The handlers are attached after the
    /// date is set, so no event from this SetStartDate reaches them. Calling this twice would
    /// attach each handler twice.
    /// </summary>
    private void StartCalendar(DateTime value)
    {
        _Calendar.SetStartDate(value);
        _Calendar.AddCalendarChanged(new CalendarChangedHandler(Calendar_DateChanged));
        _Calendar.AddChanged(new ChangedHandler(Calendar_Changed));
        _Calendar.AddChanging(new ChangingHandler(Calendar_Changing));
    }

    /// <summary>
    /// Disposes the designer component container, if there is one, before the base disposal.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeSettings()
    {
        this.Setter = new Label();
        this.Group = new GroupPanel();
        this.InfoBox = new TextBox();
        this.Restore = new Button();
        this._Calendar = new CalendarControl();
        this.Group.SuspendLayout();
        this.SuspendLayout();
        // 
        // Setter
        // 
        this.Setter.AutoSize = true;
        this.Setter.Font = new Font(StringResources.GetString(563569743), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
        this.Setter.Location = new System.Drawing.Point(24, 20);
        this.Setter.Name = StringResources.GetString(563458235);
        this.Setter.Size = new System.Drawing.Size(293, 13);
        this.Setter.TabIndex = 0;
        this.Setter.Text = StringResources.GetString(563458222);
        // 
        // Group
        // 
        this.Group.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Left)
                    | AnchorStyles.Right))));
        this.Group.Controls.Add(this.InfoBox);
        this.Group.Controls.Add(this.Restore);
        this.Group.Controls.Add(this._Calendar);
        this.Group.SetBorderColor(Color.White);
        this.Group.Location = new System.Drawing.Point(27, 54);
        this.Group.Name = StringResources.GetString(563552193);
        this.Group.Size = new System.Drawing.Size(550, 364);
        this.Group.TabIndex = 9;
        this.Group.TabStop = false;
        this.Group.Text = StringResources.GetString(563458103);
        // 
        // InfoBox
        // 
        this.InfoBox.BackColor = System.Drawing.SystemColors.Info;
        this.InfoBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.InfoBox.Cursor = System.Windows.Forms.Cursors.Default;
        this.InfoBox.Font = new System.Drawing.Font(StringResources.GetString(563519467), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
        this.InfoBox.ForeColor = SystemColors.WindowText;
        this.InfoBox.Location = new System.Drawing.Point(22, 48);
        this.InfoBox.Multiline = true;
        this.InfoBox.Name = StringResources.GetString(563430128);
        this.InfoBox.ReadOnly = true;
        this.InfoBox.Size = new System.Drawing.Size(236, 139);
        this.InfoBox.TabIndex = 0;
        this.InfoBox.TabStop = false;
        // 
        // Restore
        // 
        this.Restore.Enabled = false;
        this.Restore.Location = new System.Drawing.Point(85, 210);
        this.Restore.Name = StringResources.GetString(563441117);
        this.Restore.Size = new System.Drawing.Size(104, 32);
        this.Restore.TabIndex = 12;
        this.Restore.Text = StringResources.GetString(563458069);
        this.Restore.UseVisualStyleBackColor = true;
        this.Restore.Click += new EventHandler(this.Restore_Click);
        // 
        // _Calendar
        // 
        this._Calendar.SetStartDate(new DateTime(2008, 3, 1, 0, 0, 0, 0));
        this._Calendar.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
        this._Calendar.BackColor = Color.FromArgb(239, 239, 232);
        this._Calendar.SetViewMode(CalendarView.Month);
        this._Calendar.Font = new Font(StringResources.GetString(563569743), 7.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
        this._Calendar.Location = new System.Drawing.Point(283, 48);
        this._Calendar.Name = StringResources.GetString(563518042);
        this._Calendar.Size = new System.Drawing.Size(242, 290);
        this._Calendar.TabIndex = 5;
        // 
        // ScheduleSettingsPanel
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = SystemColors.Control;
        this.Controls.Add(this.Group);
        this.Controls.Add(this.Setter);
        this.DoubleBuffered = true;
        this.Name = StringResources.GetString(563458073);
        this.Size = new System.Drawing.Size(606, 438);
        this.Load += new EventHandler(this.ScheduleSettingsPanel_Load);
        this.Group.ResumeLayout(false);
        this.Group.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    #endregion
}
