/*
 * A modal dialog that hosts an EmployeeStep panel for one month and checks its input before it
 * closes with OK. The constructor connects the step's progress, loading, loaded and failed events
 * to private relays. The relays raise them again through this dialog's own events, so callers
 * subscribe here through the Add and Remove methods. The getters pass the step's title, selection,
 * rows and names straight through. On OK the title must not be empty and at least one row must be
 * chosen. No schedule with that title may already exist for the same year and month, either in the
 * data store or among the open schedules passed in.
 */
using Grafik;
using System;
using System.Collections;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

internal sealed class ExportDialog : Form
{
    private event WorkTemplateForm.TemplateChangedHandler progressRaised;
    private event DataChangedHandler loading;
    private event DataChangedHandler loaded;
    private event ErrorHandler failed;

    private EmployeeStep step;
    private Calendar period;
    private PreviewForm preview;
    /// <summary>
    /// Schedules already open in the program; IsAlreadyExported compares each one's name, year and
    /// month with the entered title and the period.
    /// </summary>
    private ScheduleControl[] schedules;

    private System.ComponentModel.IContainer components;

    private Button TemplateButtonOk;
    private Button TemplateButtonCancel;

    private Button btnTemplates;

    public ExportDialog(Calendar period, ScheduleControl[] schedules)
    {
        InitializeComponent();

        this.period = period;
        this.schedules = schedules;

        step = new EmployeeStep(period);
        // The step's four events are relayed with their original sender and arguments, so the
        // dialog's subscribers see the step's sender rather than the dialog.
        step.AddProgressRaised(new WorkTemplateForm.TemplateChangedHandler(OnTemplateChanged));
        step.AddLoadingHandler(new DataChangedHandler(OnLoading));
        step.AddLoadedHandler(new DataChangedHandler(OnLoaded));
        step.AddFailedHandler(new ErrorHandler(OnFailed));

        // The width follows the step panel, while the height keeps the designer value, so the
        // buttons anchored to the bottom stay in place.
        ClientSize = new Size(step.Width, ClientSize.Height);
        Controls.Add(step);
    }

    /// <summary>
    /// Each Add and Remove pair exposes one relayed event; removing a handler that was never added
    /// has no effect.
    /// </summary>
    public void AddProgressRaised(WorkTemplateForm.TemplateChangedHandler handler)
    {
        progressRaised += handler;
    }

    public void RemoveProgressRaised(WorkTemplateForm.TemplateChangedHandler handler)
    {
        progressRaised -= handler;
    }

    public void AddLoadingHandler(DataChangedHandler handler)
    {
        loading += handler;
    }

    public void RemoveLoadingHandler(DataChangedHandler handler)
    {
        loading -= handler;
    }

    public void AddLoadedHandler(DataChangedHandler handler)
    {
        loaded += handler;
    }

    public void RemoveLoadedHandler(DataChangedHandler handler)
    {
        loaded -= handler;
    }

    public void AddFailedHandler(ErrorHandler handler)
    {
        failed += handler;
    }

    public void RemoveFailedHandler(ErrorHandler handler)
    {
        failed -= handler;
    }

    /// <summary>
    /// These getters read from the step on every call and cache nothing in the dialog.
    /// </summary>
    public string GetTitle()
    {
        return step.GetTitle();
    }

    public CalendarData GetSelection()
    {
        return step.GetSelection();
    }

    public ArrayList GetRows()
    {
        return step.GetRows();
    }

    public string[] GetNames()
    {
        return step.GetNames();
    }

    /// <summary>
    /// The OK button carries DialogResult.OK, so the dialog closes after this handler unless the
    /// handler sets DialogResult to None. Each failed check does that, which keeps the dialog open
    /// with the input intact.
    /// </summary>
    private void TemplateOkClick(object sender, EventArgs e)
    {
        // Dialog
        if (step.GetTitle() == string.Empty)
        {
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.Get(563445413), StringResources.Get(563445334), MessageBoxButtons.OK, MessageBoxIcon.Error);
            DialogResult = DialogResult.None;
            return;
        }

        // An empty row list blocks OK in the same way as an empty title.
        if (step.GetRows().Count == 0)
        {
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.Get(563445321), StringResources.Get(563445334), MessageBoxButtons.OK, MessageBoxIcon.Error);
            DialogResult = DialogResult.None;
            return;
        }

        if (IsAlreadyExported())
        {
            StringBuilder sb = new StringBuilder(StringResources.Get(563445710));
            sb.Append(step.GetTitle());
            sb.Append(StringResources.Get(563445692));
            // Month runs from 1 to 12, so subtracting one gives the zero-based index into
            // MonthNames.Names; the name is lowercased because it sits inside a sentence.
            sb.Append(MonthNames.Names[period.GetDate().Month - 1].ToLower());
            sb.Append(StringResources.Get(563569888) + period.GetDate().Year.ToString());
            sb.AppendLine(StringResources.Get(563445665));

            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, sb.ToString(), StringResources.Get(563445334), MessageBoxButtons.OK, MessageBoxIcon.Information);
            // This is the last check, so setting None without a return still keeps the dialog
            // open.
            DialogResult = DialogResult.None;
        }
    }

    private void TemplateLoad(object sender, EventArgs e)
    {
        this.BackColor = Grafik.Properties.Settings.Default.BackColor;
    }

    private void BtnTemplatesClick(object sender, EventArgs e)
    {
        // Only one preview window exists at a time; clicking again while it is open does nothing.
        if (preview == null)
        {
            preview = new PreviewForm(this.Text, UiResources.TextResource17(), new System.Drawing.Size(600, 300), PreviewForm.PreviewMode.Text);
            preview.FormClosed += TemplatesClosed;
            preview.Show(this);
        }
    }

    private void TemplatesClosed(object sender, FormClosedEventArgs e)
    {
        // Clearing the reference lets the next click open a new preview.
        preview = null;
    }

    /// <summary>
    /// Each relay checks for subscribers first, because raising an event with no handlers attached
    /// would throw a NullReferenceException.
    /// </summary>
    private void OnTemplateChanged(object sender, WorkTemplateForm.TemplateChangesEventArgs ea)
    {
        if (progressRaised != null)
            progressRaised(sender, ea);
    }

    private void OnLoaded(object sender, DataEventArgs ea)
    {
        if (loaded != null)
            loaded(sender, ea);
    }

    private void OnLoading(object sender, DataEventArgs ea)
    {
        if (loading != null)
            loading(sender, ea);
    }

    private void OnFailed(object sender, ErrorEventArgs ea)
    {
        if (failed != null)
            failed(sender, ea);
    }

    /// <summary>
    /// Returns true when a schedule with the entered title already exists for the period's year and
    /// month. The data store is asked first, and the open schedules are scanned only if the store
    /// reports none. Year and month are cast to short and byte for the query.
    /// </summary>
    private bool IsAlreadyExported()
    {
        string title = step.GetTitle();
        int year = period.GetDate().Year;
        int month = period.GetDate().Month;
        bool exists;
        string error = null;

        if (EmployeeDataAccess.ScheduleExists(title, (short)year, (byte)month, out exists, out error))
        {
            if (exists)
                return true;

            // This scan covers open schedules whose name, year and month match but which the store
            // query did not report.
            for (int i = 0; i < schedules.Length; i++)
            {
                ScheduleControl schedule = schedules[i];
                if (schedule.GetName() == title && schedule.GetYear() == year && schedule.GetMonth() == month)
                    return true;
            }
        }
        else
        {
            // When the query itself fails, its error text is shown and the method falls through to
            // false, so OK is not blocked.
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, error, StringResources.Get(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        return false;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
            components.Dispose();

        base.Dispose(disposing);
    }

    #region Vom Windows Form-Designer generierter Code

    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
        this.TemplateButtonOk = new System.Windows.Forms.Button();
        this.TemplateButtonCancel = new System.Windows.Forms.Button();
        this.btnTemplates = new System.Windows.Forms.Button();
        this.SuspendLayout();
        //
        // TemplateButtonOk
        //
        this.TemplateButtonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.TemplateButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.TemplateButtonOk.Location = new System.Drawing.Point(454, 577);
        this.TemplateButtonOk.Name = "TemplateButtonOk";
        this.TemplateButtonOk.Size = new System.Drawing.Size(75, 23);
        this.TemplateButtonOk.TabIndex = 0;
        this.TemplateButtonOk.Text = "OK";
        this.TemplateButtonOk.UseVisualStyleBackColor = true;
        this.TemplateButtonOk.Click += new System.EventHandler(this.TemplateOkClick);
        //
        // TemplateButtonCancel
        //
        this.TemplateButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.TemplateButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.TemplateButtonCancel.Location = new System.Drawing.Point(535, 577);
        this.TemplateButtonCancel.Name = "TemplateButtonCancel";
        this.TemplateButtonCancel.Size = new System.Drawing.Size(75, 23);
        this.TemplateButtonCancel.TabIndex = 1;
        this.TemplateButtonCancel.Text = "Abbrechen";
        this.TemplateButtonCancel.UseVisualStyleBackColor = true;
        //
        // btnTemplates
        //
        this.btnTemplates.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.btnTemplates.Location = new System.Drawing.Point(26, 565);
        this.btnTemplates.Name = "BtnTemplates";
        this.btnTemplates.Size = new System.Drawing.Size(40, 35);
        this.btnTemplates.TabIndex = 6;
        this.btnTemplates.Text = "F1";
        this.btnTemplates.UseVisualStyleBackColor = true;
        this.btnTemplates.Click += new System.EventHandler(this.BtnTemplatesClick);
        //
        // TemplateForm
        //
        this.AcceptButton = this.TemplateButtonOk;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.TemplateButtonCancel;
        this.ClientSize = new System.Drawing.Size(634, 612);
        this.Controls.Add(this.btnTemplates);
        this.Controls.Add(this.TemplateButtonCancel);
        this.Controls.Add(this.TemplateButtonOk);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "TemplateForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Schablone";
        this.Load += new System.EventHandler(this.TemplateLoad);
        this.ResumeLayout(false);
    }
    #endregion

}
