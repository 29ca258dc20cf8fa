using System;
using System.Drawing;
using System.Windows.Forms;
using Grafik;

/// <summary>
/// Dialog that adds a new e-mail recipient from the fields checked by the base class.
/// </summary>
internal sealed class AddRecipientForm : RecipientDialogBase
{
    public AddRecipientForm()
    {
        this.Text = "Dodanie odbiorcy e-maila";
        confirmButton.Text = "&Dodaj";
    }

    protected override void OnSaveClick(object sender, EventArgs e)
    {
        // DialogResult.None keeps the dialog open so the user can correct the input.
        if (!ValidateInput()) { this.DialogResult = DialogResult.None; return; }

        // Cleared first so that a failed save leaves no address for the caller to select.
        savedEmail = string.Empty;

        int wynik;
        string komunikat;
        if (EmployeeDataAccess.AddRecipient(emailTextBox.Text.Trim(), firstNameTextBox.Text.Trim(), lastNameTextBox.Text.Trim(),
                displayNameTextBox.Text.Trim(), out wynik, out komunikat) && wynik > 0)
        {
            savedEmail = emailTextBox.Text.Trim();
            return;
        }

        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, komunikat, "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
        errorLabel.Text = "Nie można dodać odbiorcy e-mail!";
        errorLabel.Visible = true;
        emailTextBox.Focus();
        this.DialogResult = DialogResult.None;
    }

    protected override void OnDialogLoad(object sender, EventArgs e)
    {
        base.OnDialogLoad(sender, e);
        toolTip.SetToolTip(confirmButton, "Dodaj odbiorcę e-mail do listy.");
    }

    /// <summary>
    /// Only one help window at a time; a closed one is created again on the next click.
    /// </summary>
    protected override void OnHelpClick(object sender, EventArgs e)
    {
        if (helpWindow == null || helpWindow.IsDisposed)
        {
            helpWindow = new PreviewForm(this.Text, UiResources.TextResource35(), new Size(400, 200), PreviewForm.PreviewMode.Instancja);
            helpWindow.Show(this);
        }
    }
}
