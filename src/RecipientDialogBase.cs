/*
 * Lays out a fixed-size recipient form in code and leaves saving and help to subclasses through
 * two abstract click handlers. On load the form takes the stored background colour and switches
 * its hints on or off. A subclass's save handler can call ValidateInput, which shows the first
 * problem in the red error label. Typing in the address box hides that label again.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

/// <summary>
/// Shared form for one e-mail recipient: address, first name, last name and display name.
/// Subclasses supply the save and help actions; callers read the saved address through
/// GetSavedEmail.
/// </summary>
internal abstract class RecipientDialogBase : Form
{
    /// <summary>
    /// Stays empty until a subclass fills it after a successful save.
    /// </summary>
    protected string savedEmail;
    protected PreviewForm helpWindow;

    /// <summary>
    /// Owns the tool tip, so Dispose frees it with the form.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private Label emailLabel;
    private Label firstNameLabel;
    private Label lastNameLabel;
    private Label displayNameLabel;
    private Label emailRequiredLabel;
    private Button helpButton;
    protected TextBox emailTextBox;
    protected TextBox firstNameTextBox;
    protected TextBox lastNameTextBox;
    protected TextBox displayNameTextBox;
    protected Button confirmButton;
    protected Label errorLabel;
    protected ToolTip toolTip;

    /// <summary>
    /// Also runs on Enter, because the confirm button is the AcceptButton.
    /// </summary>
    protected abstract void OnSaveClick(object sender, EventArgs e);

    protected abstract void OnHelpClick(object sender, EventArgs e);

    protected RecipientDialogBase()
    {
        InitializeComponent();
    }

    public string GetSavedEmail()
    {
        return savedEmail;
    }

    protected virtual void OnDialogLoad(object sender, EventArgs e)
    {
        BackColor = Grafik.Properties.Settings.Default.BackColor;
        // Hints are shown only while the stored auto-save setting is on, as in the other
        // address-book dialogs.
        toolTip.Active = SettingsStore.GetAutoSave();
    }

    /// <summary>
    /// Any edit of the address hides the message, even one about the display name.
    /// </summary>
    private void OnEmailTextChanged(object sender, EventArgs e)
    {
        errorLabel.Visible = false;
    }

    /// <summary>
    /// Checks in tab order and stops at the first failure, focusing that field: the address is
    /// required and must look like an address; the display name, if given, may not contain '<'.
    /// </summary>
    protected bool ValidateInput()
    {
        // The address is trimmed only for the check; the box keeps its spaces.
        string email = emailTextBox.Text.Trim();
        if (string.IsNullOrEmpty(email))
            return Reject(emailTextBox, "Podaj adres e-mail odbiorcy!");
        if (!Regex.IsMatch(email, @"^[^@\s<>]+@[^@\s<>]+\.[^@\s<>]+$"))
            return Reject(emailTextBox, "Adres e-mail odbiorcy jest niepoprawny!");
        if (displayNameTextBox.Text.IndexOf('<') != -1)
            return Reject(displayNameTextBox, "Nazwa wyświetlana nie może zawierać znaku '<'!");
        return true;
    }

    private bool Reject(TextBox box, string message)
    {
        errorLabel.Text = message;
        errorLabel.Visible = true;
        box.Focus();
        return false;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The confirm button carries DialogResult.OK, so the form closes after the click unless the
    /// handler sets DialogResult back to None.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        toolTip = new ToolTip(components);
        emailLabel = NewLabel("Adres e-mail:", 17);
        firstNameLabel = NewLabel("Imię:", 43);
        lastNameLabel = NewLabel("Nazwisko:", 69);
        displayNameLabel = NewLabel("Wyświetl jako:", 95);
        emailTextBox = NewTextBox(14, 0, 100, "Adres e-mail odbiorcy (wymagany).");
        emailTextBox.TextChanged += new EventHandler(OnEmailTextChanged);
        firstNameTextBox = NewTextBox(40, 1, 50, "Imię odbiorcy.");
        lastNameTextBox = NewTextBox(66, 2, 50, "Nazwisko odbiorcy.");
        displayNameTextBox = NewTextBox(92, 3, 100, "Nazwa odbiorcy pokazywana na liście.");

        emailRequiredLabel = new Label();
        emailRequiredLabel.AutoSize = true;
        emailRequiredLabel.Font = new Font(Tekst.NAZWA_CZCIONKI, 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
        emailRequiredLabel.ForeColor = Color.Red;
        emailRequiredLabel.Location = new Point(444, 16);
        emailRequiredLabel.Text = "*";

        errorLabel = new Label();
        errorLabel.AutoSize = true;
        errorLabel.ForeColor = Color.Red;
        errorLabel.Location = new Point(129, 120);
        errorLabel.Visible = false;

        confirmButton = new Button();
        confirmButton.DialogResult = DialogResult.OK;
        confirmButton.Location = new Point(157, 145);
        confirmButton.Size = new Size(157, 38);
        confirmButton.TabIndex = 4;
        confirmButton.Text = "&OK";
        confirmButton.UseVisualStyleBackColor = true;
        confirmButton.Click += new EventHandler(OnSaveClick);

        helpButton = new Button();
        helpButton.Location = new Point(12, 148);
        helpButton.Size = new Size(40, 35);
        helpButton.TabStop = false;
        helpButton.Text = "?";
        helpButton.UseVisualStyleBackColor = true;
        helpButton.Click += new EventHandler(OnHelpClick);

        toolTip.ToolTipTitle = "Odbiorca e-mail";
        AcceptButton = confirmButton;
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(470, 195);
        Controls.AddRange(new Control[] { emailLabel, firstNameLabel, lastNameLabel, displayNameLabel, emailTextBox, firstNameTextBox,
            lastNameTextBox, displayNameTextBox, emailRequiredLabel, errorLabel, confirmButton, helpButton });
        FormBorderStyle = FormBorderStyle.FixedSingle;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Load += new EventHandler(OnDialogLoad);
    }

    private static Label NewLabel(string text, int top)
    {
        Label label = new Label();
        label.AutoSize = false;
        label.TextAlign = ContentAlignment.MiddleRight;
        // Lifting the label by three aligns it with its box: top 17 puts the address label at 14,
        // the same row as the address box.
        label.SetBounds(7, top - 3, 116, 20);
        label.Text = text;
        return label;
    }

    private TextBox NewTextBox(int top, int tabIndex, int maxLength, string hint)
    {
        TextBox box = new TextBox();
        box.SetBounds(129, top, 309, 20);
        box.TabIndex = tabIndex;
        box.MaxLength = maxLength;
        // Needs toolTip to exist already, so InitializeComponent creates it before any text box.
        toolTip.SetToolTip(box, hint);
        return box;
    }
}
