/*
 * Dialog that edits one e-mail recipient: it opens with the recipient's current values, sends both
 * the edited and the original values to EmployeeDataAccess.UpdateRecipient, and stays open with an
 * error message until the update succeeds.
 */
using System;

using System.Drawing;
using System.Web;
using System.Windows.Forms;

using static Grafik.DSGrafik;
using Grafik;

internal sealed class RecipientEditForm : RecipientDialogBase
{
  private string originalEmail;
  private string originalFirstName;
  private string originalLastName;
  private string originalDisplayName;

  /// <summary>
  /// The original values are kept apart from the text boxes because OnSaveClick passes both sets to
  /// UpdateRecipient.
  /// </summary>
  public RecipientEditForm(string email, string imie, string nazwisko, string wyswietlJako)
  {
    this.Text = "Modyfikacja odbiorcy e-maila";
    confirmButton.Text = "Haslo";
    emailTextBox.Text = originalEmail = email;
    firstNameTextBox.Text = originalFirstName = imie;
    lastNameTextBox.Text = originalLastName = nazwisko;
    displayNameTextBox.Text = originalDisplayName = wyswietlJako;
  }

  protected override void OnSaveClick(object sender, System.EventArgs e)
  {
    // Setting DialogResult to None keeps the modal dialog open so the user can correct the input.
    if (!ValidateInput()) { this.DialogResult = DialogResult.None; return; }

    // savedEmail is cleared first so a failed save leaves it empty; it is set to the trimmed new
    // address only when UpdateRecipient returns true and wynik is above 0.
    savedEmail = string.Empty;

    int wynik;
    string komunikat = null;

    if (EmployeeDataAccess.UpdateRecipient(emailTextBox.Text.Trim(),
             firstNameTextBox.Text.Trim(),
             lastNameTextBox.Text.Trim(),
             displayNameTextBox.Text.Trim(),
             originalEmail.Trim(),
             originalFirstName.Trim(),
             originalLastName.Trim(),
             originalDisplayName.Trim(),
             out wynik,
             out komunikat) == true && wynik > 0)
    {
      savedEmail = emailTextBox.Text.Trim();
      return;
    }

    MessageBoxHelper.Show(this, FormStartPosition.CenterParent, komunikat, "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
    errorLabel.Text = "Hasło dostępu do pisania listów e-mail jest niepoprawne!";
    errorLabel.Visible = true;
    emailTextBox.Focus();
    this.DialogResult = DialogResult.None;
  }

  protected override void OnDialogLoad(object sender, System.EventArgs e)
  {
    base.OnDialogLoad(sender, e);
    toolTip.SetToolTip(confirmButton, "Hasło dostępu do pisania listów e-mail zapytanie 1");
  }

  protected override void OnHelpClick(object sender, System.EventArgs e)
  {
    //Jezeli jest null lub jest zamkniete utworz nowe okno z oknem glownym ownerem i pokaz je
    if (helpWindow == null || helpWindow.IsDisposed)
    {
      helpWindow = new PreviewForm(this.Text, UiResources.TextResource37(), new Size(400, 200), PreviewForm.PreviewMode.Instancja);
      helpWindow.Show(this);
    }
  }
}
