/*
 * Lays out a fixed, non-resizable dialog of labelled text boxes with a tooltip on each: title,
 * description, subject, email, author, port, database, path and password. It also holds an OK
 * button, a help button and one red error label shared by all fields. Derived dialogs supply the
 * OK and help handlers and call ValidateInput, which stops at the first bad field, puts its
 * message in the error label and focuses that box. The TextChanged handlers hide the label again
 * once the user edits one of the checked boxes. A derived OK handler fills resultName, and callers
 * read it through GetResultName after the dialog closes.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;

internal abstract class BaseReportDialog : Form
{
    #region MEMBRI

    protected string resultName;    //La comanda OK/Yes contine numele despre care vorbeste utilizatorul
    /// <summary>
    /// Kept so a derived help handler can reuse one open viewer; ReportDialog creates a new one
    /// only when this is null or already disposed.
    /// </summary>
    protected PreviewForm helpViewer;

    private System.ComponentModel.IContainer components;
    private Label titleLabel;
    private Label descriptionLabel;
    private Label subjectLabel;
    private Label emailLabel;
    private Label emailRequiredLabel;
    protected TextBox DescriptionTextBox;
    protected TextBox SubjectTextBox;
    protected TextBox EmailTextBox;
    protected Button OkButton;
    protected TextBox TitleTextBox;
    private Label authorLabel;
    private Label pathLabel;
    private Label passwordLabel;
    protected Label ErrorLabel;
    protected TextBox AuthorTextBox;
    protected TextBox PathTextBox;
    private Label authorRequiredLabel;
    private Label pathRequiredLabel;
    private Label passwordRequiredLabel;
    protected MaskedTextBox PasswordTextBox;
    protected ToolTip HintToolTip;
    private Button helpButton;
    protected TextBox DatabaseTextBox;
    private Label databaseLabel;
    protected TextBox PortTextBox;
    private Label portLabel;

    #endregion

    #region metode_instanta

    /// <summary>
    /// Wired to OkButton.Click; because OkButton has DialogResult.OK, the form closes after this
    /// runs unless the override sets DialogResult back to None.
    /// </summary>
    protected abstract void OnOkClicked(object sender, EventArgs e);

    /// <summary>
    /// Wired to helpButton.Click.
    /// </summary>
    protected abstract void OnHelpClicked(object sender, EventArgs e);

    public BaseReportDialog()
    {
        InitializeComponent();
    }

    public string GetResultName()
    {
        return resultName;
    }

    /// <summary>
    /// Attached to the form's Load event; overrides call this base first and then add their own
    /// setup.
    /// </summary>
    protected virtual void OnFormLoad(object sender, EventArgs e)
    {
        //gasirea culoarei de fundal
        BackColor = Grafik.Properties.Settings.Default.BackColor;

        // Tooltips appear only while the auto-save setting is on.
        HintToolTip.Active = SettingsStore.GetAutoSave();
    }

    /// <summary>
    /// la OnTextChanged se apeleaza metoda de stergere a avertismentului
    /// </summary>
    void EmailTextBox_TextChanged(object sender, EventArgs e)
    {
        ErrorLabel.Visible = false;
    }

    /// <summary>
    /// Only email, author, path, password, port and database boxes hide the error on edit; typing
    /// in title, description or subject leaves it visible.
    /// </summary>
    void AuthorTextBox_TextChanged(object sender, EventArgs e)
    {
        ErrorLabel.Visible = false;
    }
    void PathTextBox_TextChanged(object sender, EventArgs e)
    {
        ErrorLabel.Visible = false;
    }
    void PasswordTextBox_TextChanged(object sender, EventArgs e)
    {
        ErrorLabel.Visible = false;
    }
    void PortTextBox_TextChanged(object sender, EventArgs e)
    {
        ErrorLabel.Visible = false;
    }
    void DatabaseTextBox_TextChanged(object sender, EventArgs e)
    {
        ErrorLabel.Visible = false;
    }

    /// <summary>
    /// utilitar.analizeaza textbox-urile
    /// </summary>
    protected bool ValidateInput()
    {
        // Checks run in this order: subject, email present, email format, author, port, path,
        // password. The first failure sets the label text, shows it, focuses that box and returns
        // false, so only one message shows at a time. Subject is optional, but a filled subject
        // must not contain '<'.
        if (!string.IsNullOrEmpty(SubjectTextBox.Text.Trim()))
        {
            if (SubjectTextBox.Text.IndexOf('<') != -1)
            {
                ErrorLabel.Text = StringResources.esp(563555860);
                ErrorLabel.Visible = true;
                SubjectTextBox.Focus();
                return false;
            }
        }

        if (string.IsNullOrEmpty(EmailTextBox.Text.Trim()))
        {
            ErrorLabel.Text = StringResources.esp(563556257);
            ErrorLabel.Visible = true;
            EmailTextBox.Focus();
            return false;
        }

        // The email pattern comes from string resources; Match succeeds if it matches anywhere in
        // the trimmed text, unless the pattern itself is anchored.
        Regex rx = new Regex(StringResources.esp(563556186));
        Match match = rx.Match(EmailTextBox.Text.Trim());
        if (!match.Success)
        {
            ErrorLabel.Text = StringResources.esp(563554555);
            ErrorLabel.Visible = true;
            EmailTextBox.Focus();
            return false;
        }

        if (string.IsNullOrEmpty(AuthorTextBox.Text.Trim()))
        {
            ErrorLabel.Text = StringResources.esp(563554494);
            ErrorLabel.Visible = true;
            AuthorTextBox.Focus();
            return false;
        }

        // Port is optional; an empty or all-space box skips both port checks.
        if (!string.IsNullOrEmpty(PortTextBox.Text.Trim()))
        {
            int tmpInterval = -1;

            try
            {
                // Convert.ToInt32 throws for non-digits or values beyond int, and the catch
                // handles both; "80a" fails here, while "70000" parses and is rejected below.
                tmpInterval = Convert.ToInt32(PortTextBox.Text.Trim());
            }
            catch
            {
                //alert-a ca textbox-ul nu e numeric
                ErrorLabel.Text = StringResources.esp(563554389);
                ErrorLabel.Visible = true;
                PortTextBox.Focus();
                return false;
            }

            // Accepts 1..65535 only; "0" fails here, and MaxLength 5 keeps input at five
            // characters or fewer.
            if (tmpInterval < 1 || tmpInterval > 65535)
            {
                //alert-a ca textbox-ul are valori nepotrivite
                ErrorLabel.Text = StringResources.esp(563554326);
                ErrorLabel.Visible = true;
                PortTextBox.Focus();
                return false;
            }
        }

        if (string.IsNullOrEmpty(PathTextBox.Text.Trim()))
        {
            ErrorLabel.Text = StringResources.esp(563554739);
            ErrorLabel.Visible = true;
            PathTextBox.Focus();
            return false;
        }

        // Because of Trim, a password made only of spaces counts as empty.
        if (string.IsNullOrEmpty(PasswordTextBox.Text.Trim()))
        {
            ErrorLabel.Text = StringResources.esp(563554642);
            ErrorLabel.Visible = true;
            PasswordTextBox.Focus();
            return false;
        }

        return true;
    }
    #endregion

    /// <summary>
    /// Disposing components also disposes HintToolTip, which was created inside that container.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// OkButton is the AcceptButton, so Enter runs OnOkClicked. Tab order runs title, description,
    /// subject, email, author, port, database, path, password, OK, and helpButton has no tab stop.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.titleLabel = new Label();
        this.descriptionLabel = new Label();
        this.subjectLabel = new Label();
        this.emailLabel = new Label();
        this.TitleTextBox = new TextBox();
        this.DescriptionTextBox = new TextBox();
        this.SubjectTextBox = new TextBox();
        this.EmailTextBox = new TextBox();
        this.OkButton = new Button();
        this.emailRequiredLabel = new Label();
        this.authorLabel = new Label();
        this.pathLabel = new Label();
        this.passwordLabel = new Label();
        this.ErrorLabel = new Label();
        this.AuthorTextBox = new TextBox();
        this.PathTextBox = new TextBox();
        this.PasswordTextBox = new MaskedTextBox();
        this.authorRequiredLabel = new Label();
        this.pathRequiredLabel = new Label();
        this.passwordRequiredLabel = new Label();
        this.HintToolTip = new ToolTip(this.components);
        this.DatabaseTextBox = new TextBox();
        this.PortTextBox = new TextBox();
        this.helpButton = new Button();
        this.databaseLabel = new Label();
        this.portLabel = new Label();
        this.SuspendLayout();
        // 
        // titleLabel
        // 
        this.titleLabel.AutoSize = true;
        this.titleLabel.Location = new Point(94, 17);
        this.titleLabel.Name = StringResources.esp(563570047);
        this.titleLabel.Size = new Size(29, 13);
        this.titleLabel.TabIndex = 10;
        this.titleLabel.Text = StringResources.esp(563553032);
        // 
        // descriptionLabel
        // 
        this.descriptionLabel.AutoSize = true;
        this.descriptionLabel.Location = new Point(67, 43);
        this.descriptionLabel.Name = StringResources.esp(563553658);
        this.descriptionLabel.Size = new Size(56, 13);
        this.descriptionLabel.TabIndex = 11;
        this.descriptionLabel.Text = StringResources.esp(563555559);
        // 
        // subjectLabel
        // 
        this.subjectLabel.AutoSize = true;
        this.subjectLabel.Location = new Point(40, 69);
        this.subjectLabel.Name = StringResources.esp(563567562);
        this.subjectLabel.Size = new Size(83, 13);
        this.subjectLabel.TabIndex = 12;
        this.subjectLabel.Text = StringResources.esp(563554585);
        // 
        // emailLabel
        // 
        this.emailLabel.AutoSize = true;
        this.emailLabel.Location = new Point(56, 97);
        this.emailLabel.Name = StringResources.esp(563553626);
        this.emailLabel.Size = new Size(67, 13);
        this.emailLabel.TabIndex = 13;
        this.emailLabel.Text = StringResources.esp(563555042);
        // 
        // TitleTextBox
        // 
        this.TitleTextBox.Location = new Point(129, 14);
        this.TitleTextBox.MaxLength = 32;
        this.TitleTextBox.Name = StringResources.esp(563555038);
        this.TitleTextBox.Size = new Size(261, 20);
        this.TitleTextBox.TabIndex = 0;
        this.HintToolTip.SetToolTip(this.TitleTextBox, StringResources.esp(563555008));
        // 
        // DescriptionTextBox
        // 
        this.DescriptionTextBox.Location = new Point(129, 40);
        this.DescriptionTextBox.MaxLength = 32;
        this.DescriptionTextBox.Name = StringResources.esp(563554977);
        this.DescriptionTextBox.Size = new Size(261, 20);
        this.DescriptionTextBox.TabIndex = 1;
        this.HintToolTip.SetToolTip(this.DescriptionTextBox, StringResources.esp(563554975));
        // 
        // SubjectTextBox
        // 
        this.SubjectTextBox.Location = new Point(129, 66);
        this.SubjectTextBox.MaxLength = 128;
        this.SubjectTextBox.Name = StringResources.esp(563554952);
        this.SubjectTextBox.Size = new Size(261, 20);
        this.SubjectTextBox.TabIndex = 2;
        this.HintToolTip.SetToolTip(this.SubjectTextBox, StringResources.esp(563554917));
        // 
        // EmailTextBox
        // 
        this.EmailTextBox.Location = new Point(129, 92);
        this.EmailTextBox.MaxLength = 128;
        this.EmailTextBox.Name = StringResources.esp(563554876);
        this.EmailTextBox.Size = new Size(309, 20);
        this.EmailTextBox.TabIndex = 3;
        this.HintToolTip.SetToolTip(this.EmailTextBox, StringResources.esp(563554856));
        this.EmailTextBox.TextChanged += new EventHandler(this.EmailTextBox_TextChanged);
        // 
        // OkButton
        // 
        this.OkButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.OkButton.DialogResult = DialogResult.OK;
        this.OkButton.Location = new Point(157, 278);
        this.OkButton.Name = StringResources.esp(563554829);
        this.OkButton.Size = new Size(157, 38);
        this.OkButton.TabIndex = 9;
        this.OkButton.Text = StringResources.esp(563555321);
        this.OkButton.UseVisualStyleBackColor = true;
        this.OkButton.Click += new EventHandler(this.OnOkClicked);
        // 
        // emailRequiredLabel
        // 
        this.emailRequiredLabel.AutoSize = true;
        this.emailRequiredLabel.Font = new Font(StringResources.esp(563569743), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
        this.emailRequiredLabel.ForeColor = Color.Red;
        this.emailRequiredLabel.Location = new Point(444, 94);
        this.emailRequiredLabel.Name = StringResources.esp(563555306);
        this.emailRequiredLabel.Size = new Size(14, 16);
        this.emailRequiredLabel.TabIndex = 20;
        this.emailRequiredLabel.Text = StringResources.esp(563555293);
        // 
        // authorLabel
        // 
        this.authorLabel.AutoSize = true;
        this.authorLabel.Location = new Point(7, 124);
        this.authorLabel.Name = StringResources.esp(563555269);
        this.authorLabel.Size = new Size(116, 13);
        this.authorLabel.TabIndex = 14;
        this.authorLabel.Text = StringResources.esp(563555926);
        // 
        // pathLabel
        // 
        this.pathLabel.AutoSize = true;
        this.pathLabel.Location = new Point(18, 203);
        this.pathLabel.Name = StringResources.esp(563567391);
        this.pathLabel.Size = new Size(105, 13);
        this.pathLabel.TabIndex = 17;
        this.pathLabel.Text = StringResources.esp(563555272);
        // 
        // passwordLabel
        // 
        this.passwordLabel.AutoSize = true;
        this.passwordLabel.Location = new Point(84, 226);
        this.passwordLabel.Name = StringResources.esp(563553390);
        this.passwordLabel.Size = new Size(39, 13);
        this.passwordLabel.TabIndex = 18;
        this.passwordLabel.Text = StringResources.esp(563555229);
        // 
        // ErrorLabel
        // 
        this.ErrorLabel.AutoSize = true;
        this.ErrorLabel.ForeColor = Color.Red;
        this.ErrorLabel.Location = new Point(135, 246);
        this.ErrorLabel.Name = StringResources.esp(563555210);
        this.ErrorLabel.Size = new Size(137, 13);
        this.ErrorLabel.TabIndex = 19;
        this.ErrorLabel.Text = StringResources.esp(563555172);
        this.ErrorLabel.Visible = false;
        // 
        // AuthorTextBox
        // 
        this.AuthorTextBox.Location = new Point(129, 118);
        this.AuthorTextBox.MaxLength = 128;
        this.AuthorTextBox.Name = StringResources.esp(563555129);
        this.AuthorTextBox.Size = new Size(309, 20);
        this.AuthorTextBox.TabIndex = 4;
        this.HintToolTip.SetToolTip(this.AuthorTextBox, StringResources.esp(563555113));
        this.AuthorTextBox.TextChanged += new EventHandler(this.AuthorTextBox_TextChanged);
        // 
        // PathTextBox
        // 
        this.PathTextBox.Location = new Point(129, 197);
        this.PathTextBox.MaxLength = 64;
        this.PathTextBox.Name = StringResources.esp(563555072);
        this.PathTextBox.Size = new Size(309, 20);
        this.PathTextBox.TabIndex = 7;
        this.HintToolTip.SetToolTip(this.PathTextBox, StringResources.esp(563557617));
        this.PathTextBox.TextChanged += new EventHandler(this.PathTextBox_TextChanged);
        // 
        // PasswordTextBox
        // 
        this.PasswordTextBox.Location = new Point(129, 223);
        this.PasswordTextBox.Name = StringResources.esp(563557542);
        this.PasswordTextBox.PasswordChar = '#';
        this.PasswordTextBox.Size = new Size(309, 20);
        this.PasswordTextBox.TabIndex = 8;
        this.HintToolTip.SetToolTip(this.PasswordTextBox, StringResources.esp(563557523));
        this.PasswordTextBox.TextChanged += new EventHandler(this.PasswordTextBox_TextChanged);
        // 
        // authorRequiredLabel
        // 
        this.authorRequiredLabel.AutoSize = true;
        this.authorRequiredLabel.Font = new Font(StringResources.esp(563569743), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
        this.authorRequiredLabel.ForeColor = Color.Red;
        this.authorRequiredLabel.Location = new Point(444, 122);
        this.authorRequiredLabel.Name = StringResources.esp(563557464);
        this.authorRequiredLabel.Size = new Size(14, 16);
        this.authorRequiredLabel.TabIndex = 21;
        this.authorRequiredLabel.Text = StringResources.esp(563555293);
        // 
        // pathRequiredLabel
        // 
        this.pathRequiredLabel.AutoSize = true;
        this.pathRequiredLabel.Font = new Font(StringResources.esp(563569743), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
        this.pathRequiredLabel.ForeColor = Color.Red;
        this.pathRequiredLabel.Location = new Point(444, 201);
        this.pathRequiredLabel.Name = StringResources.esp(563557451);
        this.pathRequiredLabel.Size = new Size(14, 16);
        this.pathRequiredLabel.TabIndex = 22;
        this.pathRequiredLabel.Text = StringResources.esp(563555293);
        // 
        // passwordRequiredLabel
        // 
        this.passwordRequiredLabel.AutoSize = true;
        this.passwordRequiredLabel.Font = new Font(StringResources.esp(563569743), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
        this.passwordRequiredLabel.ForeColor = Color.Red;
        this.passwordRequiredLabel.Location = new Point(444, 227);
        this.passwordRequiredLabel.Name = StringResources.esp(563557437);
        this.passwordRequiredLabel.Size = new Size(14, 16);
        this.passwordRequiredLabel.TabIndex = 23;
        this.passwordRequiredLabel.Text = StringResources.esp(563555293);
        // 
        // HintToolTip
        // 
        this.HintToolTip.ToolTipTitle = StringResources.esp(563553953);
        // 
        // DatabaseTextBox
        // 
        this.DatabaseTextBox.Location = new Point(129, 170);
        this.DatabaseTextBox.MaxLength = 64;
        this.DatabaseTextBox.Name = StringResources.esp(563557423);
        this.DatabaseTextBox.Size = new Size(309, 20);
        this.DatabaseTextBox.TabIndex = 6;
        this.HintToolTip.SetToolTip(this.DatabaseTextBox, StringResources.esp(563557406));
        this.DatabaseTextBox.TextChanged += new EventHandler(this.DatabaseTextBox_TextChanged);
        // 
        // PortTextBox
        // 
        this.PortTextBox.Location = new Point(129, 144);
        this.PortTextBox.MaxLength = 5;
        this.PortTextBox.Name = StringResources.esp(563557831);
        this.PortTextBox.Size = new Size(309, 20);
        this.PortTextBox.TabIndex = 5;
        this.HintToolTip.SetToolTip(this.PortTextBox, StringResources.esp(563557833));
        this.PortTextBox.TextChanged += new EventHandler(this.PortTextBox_TextChanged);
        // 
        // helpButton
        // 
        this.helpButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.helpButton.Location = new Point(12, 291);
        this.helpButton.Name = StringResources.esp(563570638);
        this.helpButton.Size = new Size(40, 35);
        this.helpButton.TabIndex = 24;
        this.helpButton.TabStop = false;
        this.helpButton.Text = StringResources.esp(563570608);
        this.helpButton.UseVisualStyleBackColor = true;
        this.helpButton.Click += new EventHandler(this.OnHelpClicked);
        // 
        // databaseLabel
        // 
        this.databaseLabel.AutoSize = true;
        this.databaseLabel.Location = new Point(40, 176);
        this.databaseLabel.Name = StringResources.esp(563557805);
        this.databaseLabel.Size = new Size(84, 13);
        this.databaseLabel.TabIndex = 16;
        this.databaseLabel.Text = StringResources.esp(563557791);
        // 
        // portLabel
        // 
        this.portLabel.AutoSize = true;
        this.portLabel.Location = new Point(94, 148);
        this.portLabel.Name = StringResources.esp(563557754);
        this.portLabel.Size = new Size(29, 13);
        this.portLabel.TabIndex = 15;
        this.portLabel.Text = StringResources.esp(563555916);
        // 
        // BaseReportDialog
        // 
        this.AcceptButton = this.OkButton;
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(470, 338);
        this.Controls.Add(this.DatabaseTextBox);
        this.Controls.Add(this.databaseLabel);
        this.Controls.Add(this.PortTextBox);
        this.Controls.Add(this.portLabel);
        this.Controls.Add(this.helpButton);
        this.Controls.Add(this.passwordRequiredLabel);
        this.Controls.Add(this.pathRequiredLabel);
        this.Controls.Add(this.authorRequiredLabel);
        this.Controls.Add(this.PasswordTextBox);
        this.Controls.Add(this.PathTextBox);
        this.Controls.Add(this.AuthorTextBox);
        this.Controls.Add(this.ErrorLabel);
        this.Controls.Add(this.passwordLabel);
        this.Controls.Add(this.pathLabel);
        this.Controls.Add(this.authorLabel);
        this.Controls.Add(this.emailRequiredLabel);
        this.Controls.Add(this.OkButton);
        this.Controls.Add(this.EmailTextBox);
        this.Controls.Add(this.SubjectTextBox);
        this.Controls.Add(this.DescriptionTextBox);
        this.Controls.Add(this.TitleTextBox);
        this.Controls.Add(this.emailLabel);
        this.Controls.Add(this.subjectLabel);
        this.Controls.Add(this.descriptionLabel);
        this.Controls.Add(this.titleLabel);
        this.FormBorderStyle = FormBorderStyle.FixedSingle;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = StringResources.esp(563557740);
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = StringResources.esp(563573779);
        this.Load += new EventHandler(this.OnFormLoad);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
