/*
 * Dialog that collects a day, a start and end time and a count, checks them, and stores a new
 * shift through EmployeeDataAccess unless a matching one already exists. The OK button closes the
 * form with DialogResult.OK by default, so each rejected check in the click handler resets
 * DialogResult to None to keep the form open. After a successful insert the saved flag is set,
 * which the caller reads through WasSaved once the dialog returns.
 */
using System;
using System.Text;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Grafik;

/// <summary>Entwurf für Grafik einfügen</summary>
internal sealed class ScheduleDialog : Form
{
  /// <summary>
  /// Single non-modal info window; null while none is open, cleared again by
  /// PreviewForm_FormClosed.
  /// </summary>
  private PreviewForm previewForm;
  /// <summary>
  /// Set only after ExecuteShiftCommand succeeds, so it stays false when the dialog is left by any
  /// other route.
  /// </summary>
  private bool saved;
  private IContainer components;
  private Label dayLabel;
  private ComboBox dayComboBox;
  private Label startLabel;
  private DateTimePicker startPicker;
  private Label endLabel;
  private DateTimePicker endPicker;
  private Button infoButton;
  private Button okButton;
  private Label countLabel;
  private TextBox countTextBox;

  public ScheduleDialog()
  {
    InitializeComponent();
  }

  public bool WasSaved()
  {
    return saved;
  }

  private void ScheduleDialog_Load(object sender, EventArgs e)
  {
    BackColor = Grafik.Properties.Settings.Default.BackColor;
    // Combo
    dayComboBox.SelectedIndex = 0;
    // Default Zeit beginnend 0700 bis 1200
    startPicker.Value = new DateTime(2000, 1, 1, 7, 0, 0); ;
    // Only hour and minute of both pickers are read in OkButton_Click, so the date part set here
    // never reaches the stored shift.
    endPicker.Value = new DateTime(2000, 1, 1, 12, 0, 0);
  }

  /// <summary>Prüfen und Übernahme in Liste</summary>
  private void OkButton_Click(object sender, EventArgs e)
  {
    // Combo index is zero-based while days start at 1: index 0 gives day 1, the last of the 24
    // entries gives day 24.
    short day = (short)(dayComboBox.SelectedIndex + 1);
    DateTime start = startPicker.Value;
    // Seconds and the date are dropped, so a picker showing 07:30:45 yields a TimeSpan of 7 h 30
    // min.
    TimeSpan startTime = new TimeSpan(start.Hour, startPicker.Value.Minute, 0);
    DateTime end = endPicker.Value;
    // End as minutes after midnight: 12:00 gives 720, and 00:00 gives 0, which the next check
    // rejects.
    int endMinutes = end.Hour * 60 + endPicker.Value.Minute;
    string text = countTextBox.Text.Trim();
    short count = 0;
    // okButton carries DialogResult.OK, so the form would close after this handler; setting None
    // on each failed check keeps it open for correction.
    if (endMinutes == 0)
    {
      MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563372636), StringResources.GetString(563451815), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      DialogResult = DialogResult.None;
    }
    else
    {
      if (string.IsNullOrEmpty(text))
      {
        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563372547), StringResources.GetString(563451815), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        DialogResult = DialogResult.None;
      }
      else
      {
        try
        {
          // Throws on non-numeric text or a value outside the short range; MaxLength 3 limits the
          // input to three characters.
          count = Convert.ToInt16(text);
        }
        catch
        {
          MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563372547), StringResources.GetString(563451815), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          DialogResult = DialogResult.None;
          // Leaving here keeps the zero check below from showing the same message a second time,
          // since count is still 0.
          return;
        }
        if (count == 0)
        {
          MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563372547), StringResources.GetString(563451815), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          DialogResult = DialogResult.None;
        }
        else
        {
          bool exists;
          string error = null;
          // The return value reports whether the lookup itself worked and exists carries the
          // answer; on false the error text is shown instead.
          if (EmployeeDataAccess.ShiftExists(day, startTime, endMinutes, count, out exists, out error))
          {
            if (exists)
            {
              MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563372972), StringResources.GetString(563451815), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
              DialogResult = DialogResult.None;
            }
            else
            {
              // Reached only when no matching shift was found.
              if (EmployeeDataAccess.ExecuteShiftCommand(day, startTime, endMinutes, count, out error))
              {
                MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563372899), StringResources.GetString(563451815), MessageBoxButtons.OK, MessageBoxIcon.Information);
                // DialogResult stays OK here, so the dialog closes and the caller sees WasSaved
                // return true.
                saved = true; // Flag - In Liste schreiben lassen
              }
              else
              {
                MessageBoxHelper.Show(this, FormStartPosition.CenterParent, error, StringResources.GetString(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.None;
              }
            }
          }
          else
          {
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, error, StringResources.GetString(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
            DialogResult = DialogResult.None;
          }
        }
      }
    }
  }
  private void InfoButton_Click(object sender, EventArgs e)
  {
    // Neu
    if (previewForm == null)
    {
      // Created only when none is open, so clicks while it is shown do nothing; Show(this) makes
      // it owned by this dialog without blocking it.
      previewForm = new PreviewForm(Text, UiResources.TextResource15(), new Size(400, 220), PreviewForm.PreviewMode.Text);
      previewForm.FormClosed += new FormClosedEventHandler(PreviewForm_FormClosed);
      previewForm.Show(this);
    }
  }
  private void PreviewForm_FormClosed(object sender, FormClosedEventArgs e)
  {
    // Clearing the field lets the next click open a fresh window.
    previewForm = null;
  }
  protected override void Dispose(bool disposing)
  {
    if (disposing && (components != null)) components.Dispose();
    base.Dispose(disposing);
  }
  /// <summary>
  /// Builds the controls: the day list holds 24 entries, both pickers are up-down fields sharing
  /// one custom format, and countTextBox has shortcuts turned off.
  /// </summary>
  private void InitializeComponent()
  {
    dayLabel = new Label();
    dayComboBox = new ComboBox();
    startLabel = new Label();
    startPicker = new DateTimePicker();
    endLabel = new Label();
    endPicker = new DateTimePicker();
    infoButton = new Button();
    okButton = new Button();
    countLabel = new Label();
    countTextBox = new TextBox();
    SuspendLayout();
    // dayLabel
    dayLabel.AutoSize = true;
    dayLabel.Location = new Point(26, 21);
    dayLabel.Name = StringResources.GetString(563570047);
    dayLabel.Size = new Size(76, 13);
    dayLabel.TabIndex = 0;
    dayLabel.Text = StringResources.GetString(563372832);
    // dayComboBox
    dayComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
    dayComboBox.FormattingEnabled = true;
    dayComboBox.Items.AddRange(new object[] {
      StringResources.GetString(563544565),
      StringResources.GetString(563544369),
      StringResources.GetString(563544342),
      StringResources.GetString(563544321),
      StringResources.GetString(563544801),
      StringResources.GetString(563544766),
      StringResources.GetString(563544705),
      StringResources.GetString(563544699),
      StringResources.GetString(563544662),
      StringResources.GetString(563544609),
      StringResources.GetString(563545061),
      StringResources.GetString(563545068),
      StringResources.GetString(563545043),
      StringResources.GetString(563545050),
      StringResources.GetString(563416901),
      StringResources.GetString(563416908),
      StringResources.GetString(563416883),
      StringResources.GetString(563416890),
      StringResources.GetString(563416865),
      StringResources.GetString(563416872),
      StringResources.GetString(563416863),
      StringResources.GetString(563416838),
      StringResources.GetString(563416845),
      StringResources.GetString(563415284)});
    dayComboBox.Location = new Point(208, 16);
    dayComboBox.Name = StringResources.GetString(563415291);
    dayComboBox.Size = new Size(48, 21);
    dayComboBox.TabIndex = 1;
    // startLabel
    startLabel.AutoSize = true;
    startLabel.Location = new Point(26, 47);
    startLabel.Name = StringResources.GetString(563553658);
    startLabel.Size = new Size(127, 13);
    startLabel.TabIndex = 2;
    startLabel.Text = StringResources.GetString(563372828);
    // startPicker
    startPicker.CustomFormat = StringResources.GetString(563415238);
    startPicker.Format = DateTimePickerFormat.Custom;
    startPicker.Location = new Point(208, 43);
    startPicker.Name = StringResources.GetString(563375317);
    startPicker.ShowUpDown = true;
    startPicker.Size = new Size(51, 20);
    startPicker.TabIndex = 3;
    // endLabel
    endLabel.AutoSize = true;
    endLabel.Location = new Point(26, 73);
    endLabel.Name = StringResources.GetString(563567562);
    endLabel.Size = new Size(62, 13);
    endLabel.TabIndex = 4;
    endLabel.Text = StringResources.GetString(563375307);
    // endPicker
    endPicker.CustomFormat = StringResources.GetString(563415238);
    endPicker.Format = DateTimePickerFormat.Custom;
    endPicker.Location = new Point(208, 69);
    endPicker.Name = StringResources.GetString(563375289);
    endPicker.ShowUpDown = true;
    endPicker.Size = new Size(51, 20);
    endPicker.TabIndex = 5;
    // infoButton
    infoButton.Location = new Point(12, 143);
    infoButton.Name = StringResources.GetString(563570638);
    infoButton.Size = new Size(40, 35);
    infoButton.TabIndex = 10;
    infoButton.Text = StringResources.GetString(563570608);
    infoButton.UseVisualStyleBackColor = true;
    infoButton.Click += new EventHandler(InfoButton_Click);
    // okButton
    okButton.DialogResult = DialogResult.OK;
    okButton.Location = new Point(149, 143);
    okButton.Name = StringResources.GetString(563375251);
    okButton.Size = new Size(110, 30);
    okButton.TabIndex = 12;
    okButton.Text = StringResources.GetString(563375236);
    okButton.UseVisualStyleBackColor = true;
    okButton.Click += new EventHandler(OkButton_Click);
    // countLabel
    countLabel.AutoSize = true;
    countLabel.Location = new Point(26, 99);
    countLabel.Name = StringResources.GetString(563553626);
    countLabel.Size = new Size(151, 13);
    countLabel.TabIndex = 13;
    countLabel.Text = StringResources.GetString(563375203);
    // countTextBox
    countTextBox.Location = new Point(208, 95);
    countTextBox.MaxLength = 3;
    countTextBox.Name = StringResources.GetString(563375138);
    countTextBox.ShortcutsEnabled = false;
    countTextBox.Size = new Size(51, 20);
    countTextBox.TabIndex = 14;
    countTextBox.Text = StringResources.GetString(563544565);
    countTextBox.TextAlign = HorizontalAlignment.Right;
    // ScheduleDialog
    AcceptButton = okButton;
    AutoScaleDimensions = new SizeF(6f, 13f);
    AutoScaleMode = AutoScaleMode.Font;
    ClientSize = new Size(286, 190);
    Controls.Add(countTextBox);
    Controls.Add(countLabel);
    Controls.Add(okButton);
    Controls.Add(infoButton);
    Controls.Add(endPicker);
    Controls.Add(endLabel);
    Controls.Add(startPicker);
    Controls.Add(startLabel);
    Controls.Add(dayComboBox);
    Controls.Add(dayLabel);
    FormBorderStyle = FormBorderStyle.FixedToolWindow;
    Name = StringResources.GetString(563375132);
    ShowInTaskbar = false;
    StartPosition = FormStartPosition.CenterParent;
    Text = StringResources.GetString(563375606);
    Load += new EventHandler(ScheduleDialog_Load);
    ResumeLayout(false);
    PerformLayout();
  }
}
