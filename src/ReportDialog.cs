using System;
using System.Windows.Forms;
using Grafik;

/// <summary>
/// Dialog that adds a new server entry from the fields checked by the base class.
/// </summary>
sealed class ReportDialog : BaseReportDialog
{
    #region IMPLEMENTARI

    public ReportDialog()
    {
        this.Text = StringResources.esp(563574264);
        OkButton.Text = StringResources.esp(563574264);
    }

    /// <summary>
    /// 1 apeleaza o metoda din clasa de baza pentru analiza textbox-urilor
    /// 2 incearca sa adauga noul server
    /// 3 in caz de succes inchide formularul de dialog
    /// 4 in caz de eroare 
    /// - afiseaza mesaj de eroare
    /// - plaseaza focus-ul pe textbox
    /// </summary>
    protected override void OnOkClicked(object sender, EventArgs e)
    {
        if (!ValidateInput())
        {
            DialogResult = DialogResult.None;    //prin aceasta atribuire formularul se va redeschide dupa apasarea Enter
            return;
        }

        // Cleared before each attempt so a failed try leaves no name from an earlier one.
        resultName = string.Empty;

        int intervalOra = 0;

        try
        {
            // An empty port field fails conversion and leaves 0. Any other bad text was already
            // rejected by ValidateInput.
            intervalOra = Convert.ToInt32(PortTextBox.Text.Trim());
        }
        catch
        {
        }

        int nrInregistrari;
        string mesajSysEroare;

        // Success needs both a true result and at least one affected record. A true result with 0
        // records takes the error path.
        if (EmployeeDataAccess.AddSender(EmailTextBox.Text.Trim(), TitleTextBox.Text.Trim(),
                                        DescriptionTextBox.Text.Trim(), SubjectTextBox.Text.Trim(),
                                        AuthorTextBox.Text.Trim(),
                                        PathTextBox.Text.Trim(), PasswordTextBox.Text.Trim(),
                                        intervalOra, DatabaseTextBox.Text.Trim(),
                                        out nrInregistrari, out mesajSysEroare) && nrInregistrari > 0)
        {
                resultName = EmailTextBox.Text.Trim();
        }
        else
        {
            // Shows the message returned by the call, then marks the form with the resource
            // warning.
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, mesajSysEroare, StringResources.esp(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);

            //setam mesajul de alerta    
            ErrorLabel.Text = StringResources.esp(563574183);
            ErrorLabel.Visible = true;

            EmailTextBox.Focus();

            this.DialogResult = DialogResult.None;    //prin aceasta atribuire formularul se va redeschide
        }
    }

    /// <summary>
    /// 1 OnLoad numeste controalele
    /// </summary>
    protected override void OnFormLoad(object sender, EventArgs e)
    {
        base.OnFormLoad(sender, e);

        HintToolTip.SetToolTip(OkButton, StringResources.esp(563574114));            
    }

    /// <summary>
    /// buton apasat , formularul de ajutor nu exista sau a fost inchis
    /// </summary>
    protected override void OnHelpClicked(object sender, EventArgs e)
    {
        // Only one help window exists at a time. A window the user closed is disposed and gets
        // recreated on the next click.
        if (helpViewer == null || helpViewer.IsDisposed)
        {
            helpViewer = new PreviewForm(this.Text, UiResources.TextResource34(), new System.Drawing.Size(400, 200), PreviewForm.PreviewMode.creazaConexiuneNoua);
            helpViewer.Show(this);
        }            
    }

    #endregion        
}
