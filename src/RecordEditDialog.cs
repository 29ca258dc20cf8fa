/*
 * Edits a record in a dialog. The constructor fills the text boxes and keeps each incoming value
 * in a matching original field. On OK, input is checked, the port text is parsed, and both the
 * edited and the original values go to EmployeeDataAccess.UpdateRecord. Success stores the trimmed
 * email in resultName; failure shows the returned message and keeps the dialog open. Help opens at
 * most one live preview window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Grafik;

internal sealed class RecordEditDialog : BaseReportDialog
{
	/// <summary>
	/// These originals are set only in the constructor and are later passed trimmed to UpdateRecord
	/// next to the edited values.
	/// </summary>
	private string originalEmail;

	private string originalTitle;

	private string originalDescription;

	private string originalSubject;

	private string originalAuthor;

	private string originalPath;

	private string originalPassword;

	private int originalPort;

	private string originalDatabase;

	public RecordEditDialog(string email, string title, string description, string subject, string author, string path, string password, int port, string database)
	{
		// Initialize the form with provided data
		this.Text = StringResources.GetString(563574371);
		OkButton.Text = StringResources.GetString(563574343);
		EmailTextBox.Text = originalEmail = email;
		TitleTextBox.Text = originalTitle = title;
		DescriptionTextBox.Text = originalDescription = description;
		SubjectTextBox.Text = originalSubject = subject;
		AuthorTextBox.Text = originalAuthor = author;
		PathTextBox.Text = originalPath = path;
		PasswordTextBox.Text = originalPassword = password;
		// A port of zero or less leaves the port box untouched and originalPort at 0.
		if (port > 0)
		{
			PortTextBox.Text = (originalPort = port).ToString();
		}
		DatabaseTextBox.Text = originalDatabase = database;
	}

	protected override void OnOkClicked(object a, System.EventArgs e)
	{
		// Check if the form data is valid
		if (!ValidateInput())
		{
			// DialogResult.None stops the form from closing, so the user can correct the input.
			DialogResult = DialogResult.None;
			return;
		}

		// Convert the text to an integer
		int result = 0;
		// Empty or non-numeric text throws and leaves result at 0, while " 8080 " becomes 8080.
		try
		{
			result = Convert.ToInt32(PortTextBox.Text.Trim());
		}
		catch { }

		// Clear the result
		resultName = string.Empty;

		// Save the data
		int res = EmployeeDataAccess.UpdateRecord(EmailTextBox.Text.Trim(), TitleTextBox.Text.Trim(), DescriptionTextBox.Text.Trim(), SubjectTextBox.Text.Trim(), AuthorTextBox.Text.Trim(), PathTextBox.Text.Trim(), PasswordTextBox.Text.Trim(), result, DatabaseTextBox.Text.Trim(), originalEmail.Trim(), originalTitle.Trim(), originalDescription.Trim(), originalSubject.Trim(), originalAuthor.Trim(), originalPath.Trim(), originalPassword.Trim(), originalPort, originalDatabase.Trim(), out string msg);

		// Handle the result
		if (res > 0)
		{
			// resultName was cleared above, so it holds a value only when UpdateRecord returns a
			// positive number.
			resultName = EmailTextBox.Text.Trim();
		}
		else
		{
			MessageBoxHelper.Show(this, FormStartPosition.CenterParent, msg, StringResources.GetString(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
			ErrorLabel.Text = StringResources.GetString(563574323);
			ErrorLabel.Visible = true;
			EmailTextBox.Focus();
			DialogResult = DialogResult.None;
		}
	}

	protected override void OnFormLoad(object a, System.EventArgs e)
	{
		base.OnFormLoad(a, e);
		HintToolTip.SetToolTip(OkButton, StringResources.GetString(563574764));
	}

	protected override void OnHelpClicked(object a, System.EventArgs e)
	{
		// Show the help window
		if (helpViewer == null || helpViewer.IsDisposed)
		{
			helpViewer = new PreviewForm(this.Text, UiResources.TextResource36(), new Size(400, 185), PreviewForm.PreviewMode.Text);
			helpViewer.Show(this);
		}
	}
}
