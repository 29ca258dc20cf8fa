using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Grafik;

/// <summary>
/// The rules (work templates) window: the templates assigned to positions, read from the
/// database; choosing one shows its title and note for editing. Reset reads the chosen template
/// again. A failed read shows the database's message.
/// </summary>
internal sealed class ToolWindow : Form
{
    private ListBox templateList = new ListBox();
    private TextBox titleBox = new TextBox();
    private TextBox noteBox = new TextBox();
    private Label messageLabel = new Label();
    /// <summary>
    /// This list runs parallel to templateList.Items: item i is the template with id
    /// templateIds[i].
    /// </summary>
    private List<long> templateIds = new List<long>();
    private Roster2 template;

    private DataChangedHandler resetHandlers;

    private DataChangedHandler applyHandlers;

    public ToolWindow()
    {
        Text = "Normy grafiku";
        MinimizeBox = ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        ClientSize = new Size(480, 300);
        templateList.SetBounds(12, 12, 200, 240);
        templateList.SelectedIndexChanged += OnTemplateChanged;
        Label titleLabel = new Label();
        titleLabel.Text = "Nazwa:";
        titleLabel.SetBounds(224, 12, 244, 18);
        titleBox.SetBounds(224, 32, 244, 21);
        Label noteLabel = new Label();
        noteLabel.Text = "Opis:";
        noteLabel.SetBounds(224, 62, 244, 18);
        noteBox.Multiline = true;
        noteBox.SetBounds(224, 82, 244, 170);
        messageLabel.SetBounds(12, 262, 200, 30);
        Button resetButton = new Button();
        resetButton.Text = "Przywróć";
        resetButton.SetBounds(302, 264, 80, 26);
        resetButton.Click += OnResetClick;
        Button applyButton = new Button();
        applyButton.Text = "Zastosuj";
        applyButton.SetBounds(216, 264, 80, 26);
        applyButton.Click += OnApplyClick;
        Button closeButton = new Button();
        closeButton.Text = "Zamknij";
        closeButton.DialogResult = DialogResult.Cancel;
        closeButton.SetBounds(388, 264, 80, 26);
        // With default tab order following this order, Tab moves through Apply, Reset and Close
        // left to right.
        Controls.AddRange(new Control[] { templateList, titleLabel, titleBox, noteLabel, noteBox, messageLabel, applyButton, resetButton, closeButton });
        // Esc acts as Close.
        CancelButton = closeButton;
        DSGrafik.TemplateTable table;
        string error;
        // If the read fails, the list stays empty and the message is shown. The layout above is
        // already complete.
        if (!EmployeeDataAccess.LoadTemplateTable(out table, out error))
        {
            messageLabel.Text = error;
            return;
        }
        foreach (DSGrafik.STANOWISKO_SZABLON_PRACYRow row in table.Rows)
        {
            // A template can be assigned to several positions, so its id is listed once. Rows
            // without an id are skipped.
            if (!row.IsNull("ID_SZABLONU") && !templateIds.Contains(row.ID_SZABLONU))
            {
                templateIds.Add(row.ID_SZABLONU);
                // If a template has no name, its id is shown instead.
                templateList.Items.Add(row.IsNull("NAZWA_SZABLONU") ? row.ID_SZABLONU.ToString() : row.NAZWA_SZABLONU);
            }
        }
    }

    /// <summary>
    /// A copy of the chosen template with the title and note as edited, or null.
    /// </summary>
    private Roster2 BuildTemplate()
    {
        if (template == null)
        {
            return null;
        }
        Roster2 edited = (Roster2)template.Clone();
        edited.SetTitle(titleBox.Text);
        edited.SetNote(noteBox.Text);
        return edited;
    }

    private void LoadTemplate()
    {
        // template is cleared first. After a failed read or an empty selection, Apply and Reset
        // then have nothing to send.
        template = null;
        titleBox.Text = noteBox.Text = messageLabel.Text = string.Empty;
        if (templateList.SelectedIndex < 0)
        {
            return;
        }
        string error;
        // A read that succeeds but returns no template is handled like a failure.
        if (!EmployeeDataAccess.LoadSchedule(templateIds[templateList.SelectedIndex], out template, out error) || template == null)
        {
            messageLabel.Text = error;
            return;
        }
        titleBox.Text = template.GetTitle();
        noteBox.Text = template.GetNote();
    }

    private void OnTemplateChanged(object sender, EventArgs e)
    {
        LoadTemplate();
    }

    private void OnResetClick(object sender, EventArgs e)
    {
        LoadTemplate();
        // Reset handlers are called only when the reread produced a template.
        if (resetHandlers != null && template != null)
            resetHandlers(this, new DataEventArgs(template));
    }

    /// <summary>
    /// The edited name and description go to the active schedule.
    /// </summary>
    private void OnApplyClick(object sender, EventArgs e)
    {
        Roster2 edited = BuildTemplate();
        if (applyHandlers != null && edited != null)
            applyHandlers(this, new DataEventArgs(edited));
    }

    public void AddResetHandler(DataChangedHandler handler)
    {
        resetHandlers += handler;
    }

    public void AddApplyHandler(DataChangedHandler handler)
    {
        applyHandlers += handler;
    }
}
