/*
 * Shows a dialog where the user pastes an encrypted text block; OK is enabled only while the
 * trimmed text is non-empty. On OK, the text is decrypted and read line by line into a ConfigData.
 * The result is checked for required fields and a payment date that is not in the past.
 * SettingsHub then applies it according to its current token. The result is reported through
 * DialogResult: OK when the settings were applied, and Retry for missing fields, an expired date
 * or a region mismatch.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Grafik;

sealed class LicenseEntryForm : Form
{
    #region Zmienne
    private IContainer components;
    private Button cancelButton;
    private Button okButton;
    private TextBox dataTextBox;
    private Label currentLabel;
    #endregion

    public LicenseEntryForm()
    {
        InitializeComponent();
    }
    #region Zdarzenia

    private void OnFormLoad(object a, EventArgs e)
    {
        this.Icon = UiResources.IconResource04();
        BackColor = Grafik.Properties.Settings.Default.BackColor;
    }

    private void OnOkClick(object a, EventArgs e)
    {
        ApplyConfiguration();
    }

    private void OnDataTextChanged(object a, EventArgs e)
    {
        // Because of Trim, input made only of whitespace keeps OK disabled.
        okButton.Enabled = !string.IsNullOrEmpty(dataTextBox.Text.Trim());
    }
    #endregion

    private void ApplyConfiguration()
    {
        ConfigData config = new ConfigData();

        string text = RijndaelHelper.Decrypt(dataTextBox.Text.Trim());

        // Fields are read in a fixed order, one per line; once the lines run out ReadLine returns
        // null, so a short text leaves the trailing fields null or at their parsed defaults.
        StringReader reader = new StringReader(text);
        config.License = reader.ReadLine();
        config.ProductKey = reader.ReadLine();
        config.AddOn = reader.ReadLine();
        config.Server = reader.ReadLine();
        config.PaymentDate = ParseDate(reader.ReadLine());
        config.LastUpdate = reader.ReadLine();
        config.FirstServer = true;
        // A missing or non-numeric line gives 0 through ParseInt.
        config.SecondServer = ParseInt(reader.ReadLine());

        // PaymentDate equals MinValue when ParseDate failed on every format, so an unreadable date
        // is rejected here together with the empty fields.
        if (string.IsNullOrEmpty(config.License) || string.IsNullOrEmpty(config.ProductKey) ||
            string.IsNullOrEmpty(config.AddOn) || string.IsNullOrEmpty(config.Server) ||
            config.PaymentDate == DateTime.MinValue || string.IsNullOrEmpty(config.LastUpdate))
        {
            DialogResult = DialogResult.Retry;
            return;
        }

        // The later of the local date and Clock.GetNow() is used, so a local date behind that clock
        // does not extend validity.
        DateTime today = DateTime.Today > Clock.GetNow().Date ?
            DateTime.Today : Clock.GetNow().Date;

        // For example, a payment date three days ahead gives 3, and the same day gives 0 and still
        // passes. The day after gives -1 and is rejected below.
        int daysLeft = config.PaymentDate.Date.Subtract(today).Days;

        if (daysLeft < 0)
        {
            DialogResult = DialogResult.Retry;
            return;
        }

        // With the owner token the settings apply without a region check. With the client token,
        // Server must equal the region. Any other token applies nothing here.
        if (SettingsHub.GetToken() == Resources.EN_DATABASE_CONFIG_OWNER)
        {
            SettingsHub.ApplySettings(config);
            DialogResult = DialogResult.OK;
            return;
        }
        else if (SettingsHub.GetToken() == Resources.EN_DATABASE_CONFIG_CLIENT)
        {
            if (config.Server == SettingsHub.GetRegion())
            {
                SettingsHub.ApplySettings(config);
                DialogResult = DialogResult.OK;
                return;
            }
            else
            {
                DialogResult = DialogResult.Retry;
                return;
            }
        }
    }

    /// <summary>
    /// Tries formats in turn: a raw tick count, an en-GB culture parse, then the fixed positions
    /// yyyy?MM?dd and dd?MM?yyyy. It returns the first result with positive ticks; every failure is
    /// swallowed, and when all of them fail the result is DateTime.MinValue.
    /// </summary>
    private DateTime ParseDate(string value)
    {
        #region Ticks

        if (string.IsNullOrEmpty(value)) return default(DateTime);

        long ticks = 0;

        try
        {
            ticks = Convert.ToInt64(value);
        }
        catch { }

        // A zero or negative tick count, or text that is not an integer, falls through to the text
        // formats.
        if (ticks > 0)
        {
            return new DateTime(ticks);
        }
        #endregion
        #region Culture en-GB

        DateTime date = new DateTime(0);

        try
        {
            date = Convert.ToDateTime(value, 
                new CultureInfo("en-gb"));
        }
        catch { }

        if (date.Ticks > 0) return date;
        #endregion
        #region ISO 8601 :: 'custom' yyyy.MM.dd

        // Reads characters 0-3, 5-6 and 8-9, so any single-character separator is accepted; text
        // that is too short throws inside the try and is ignored.
        int year = 0, month = 0, day = 0;

        try
        {
            year = Convert.ToInt32(value.Substring(0, 4));
            month = Convert.ToInt32(value.Substring(5, 2));
            day = Convert.ToInt32(value.Substring(8, 2));
            date = new DateTime(year, month, day);
        }
        catch { }

        if (date.Ticks > 0)
        {
            return date;
        }
        #endregion

        #region dd.MM.yyyy

        // Only reached when the earlier attempts failed; it reads characters 0-1, 3-4 and 6-9,
        // again accepting any single separator.
        try
        {
            day = Convert.ToInt32(value.Substring(0, 2));
            month = Convert.ToInt32(value.Substring(3, 2));
            year = Convert.ToInt32(value.Substring(6, 4));
            date = new DateTime(year, month, day);
        }
        catch { }

        if (date.Ticks > 0)
        {
            return date;
        }

        return new DateTime(1, 1, 1);
        #endregion
    }

    /// <summary>
    /// Null gives 0 through Convert.ToInt32, and non-numeric or out-of-range text gives 0 because
    /// the exception is swallowed.
    /// </summary>
    private int ParseInt(string value)
    {
        int result = 0;

        try
        {
            result = Convert.ToInt32(value);
        }
        catch { }

        return result;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #region Inicjalizacja (Designer)

    private void InitializeComponent()
    {
        this.cancelButton = new Button();
        this.okButton = new Button();
        this.dataTextBox = new TextBox();
        this.currentLabel = new Label();
        this.SuspendLayout();
        
        this.cancelButton.DialogResult = DialogResult.Cancel;
        this.cancelButton.Location = new Point(316, 175);
        this.cancelButton.Margin = new Padding(3, 4, 3, 4);
        this.cancelButton.Name = "btnCancel";
        this.cancelButton.Size = new Size(86, 30);
        this.cancelButton.TabIndex = 2;
        this.cancelButton.Text = "Anuluj";
        this.cancelButton.UseVisualStyleBackColor = true;

        this.okButton.DialogResult = DialogResult.OK;
        this.okButton.Enabled = false;
        this.okButton.Location = new Point(409, 175);
        this.okButton.Margin = new Padding(3, 4, 3, 4);
        this.okButton.Name = "btnOK";
        this.okButton.Size = new Size(86, 30);
        this.okButton.TabIndex = 1;
        this.okButton.Text = "Zatwierdz";
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Click += new EventHandler(OnOkClick);

        this.dataTextBox.BackColor = SystemColors.Window;
        this.dataTextBox.Location = new Point(14, 34);
        this.dataTextBox.Margin = new Padding(3, 4, 3, 4);
        this.dataTextBox.Multiline = true;
        this.dataTextBox.Name = "txtData";
        this.dataTextBox.ScrollBars = ScrollBars.Vertical;
        this.dataTextBox.Size = new Size(481, 133);
        this.dataTextBox.TabIndex = 0;
        this.dataTextBox.TextChanged += new EventHandler(OnDataTextChanged);

        this.currentLabel.AutoSize = true;
        this.currentLabel.Location = new Point(14, 12);
        this.currentLabel.Name = "lblCurrent";
        this.currentLabel.Size = new Size(150, 13);
        this.currentLabel.TabIndex = 3;
        this.currentLabel.Text = "Aktualne parametry w komputerze:";

        this.AcceptButton = this.okButton;
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new Size(508, 220);
        this.Controls.Add(this.currentLabel);
        this.Controls.Add(this.dataTextBox);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.okButton);
        this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular,
            GraphicsUnit.Point, ((byte)(238)));
        this.FormBorderStyle = FormBorderStyle.FixedSingle;
        this.Margin = new Padding(3, 4, 3, 4);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "SystemConfigReadonly";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Sprawdzanie danych bazy danych...";
        this.Load += new EventHandler(OnFormLoad);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    #endregion
}
