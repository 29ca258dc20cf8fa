using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Names a position and picks its work template, new or for an existing position. OK needs a
/// position name no other row of the table holds and a template; Confirmed or Cancelled is raised
/// with the chosen template as the dialog closes.
/// </summary>
internal sealed class EditTemplateDialog : Form
{
    private DataChangedHandler confirmed;
    private DataChangedHandler cancelled;

    private readonly Grafik.DSGrafik.TemplateTable table;
    private readonly string originalName;
    private Roster2 template;
    private readonly TextBox positionBox = new TextBox();
    private readonly ComboBox templateBox = new ComboBox();
    private readonly Button okButton = new Button();
    private readonly Button cancelButton = new Button();

    /// <summary>
    /// For a new position the original name is empty, so every name already in the table counts as
    /// taken.
    /// </summary>
    public EditTemplateDialog(Grafik.DSGrafik.TemplateTable table)
        : this(table, null, string.Empty)
    {
    }

    public EditTemplateDialog(Grafik.DSGrafik.TemplateTable table, Roster2 template, string positionName)
    {
        this.table = table;
        this.template = template;
        originalName = positionName;
        FormBorderStyle = FormBorderStyle.FixedDialog;
        StartPosition = FormStartPosition.CenterParent;
        ClientSize = new Size(340, 110);
        positionBox.SetBounds(10, 10, 320, 21);
        positionBox.Text = positionName;
        templateBox.SetBounds(10, 40, 320, 21);
        templateBox.DropDownStyle = ComboBoxStyle.DropDownList;
        templateBox.DisplayMember = "NAZWA";
        okButton.SetBounds(174, 75, 75, 23);
        okButton.Text = "OK";
        okButton.DialogResult = DialogResult.OK;
        cancelButton.SetBounds(255, 75, 75, 23);
        cancelButton.Text = "Cancel";
        cancelButton.DialogResult = DialogResult.Cancel;
        AcceptButton = okButton;
        CancelButton = cancelButton;
        Controls.AddRange(new Control[] { positionBox, templateBox, okButton, cancelButton });
        // OK is worked out again on every edit of the name or the template choice.
        positionBox.TextChanged += delegate { UpdateOk(); };
        templateBox.SelectedIndexChanged += delegate { UpdateOk(); };
        Load += OnDialogLoad;
        FormClosed += OnDialogClosed;
    }

    public void AddConfirmed(DataChangedHandler handler)
    {
        confirmed += handler;
    }

    public void AddCancelled(DataChangedHandler handler)
    {
        cancelled += handler;
    }

    public Roster2 GetTemplate()
    {
        return template;
    }

    public string GetPositionName()
    {
        // Trimmed, so leading or trailing spaces do not make a different name.
        return positionBox.Text.Trim();
    }

    private void OnDialogLoad(object sender, EventArgs e)
    {
        Grafik.DSGrafik.WorkTemplateTable names;
        string error;
        if (!EmployeeDataAccess.LoadWorkTemplateNames(out names, out error))
        {
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, error, StringResources.Get(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }
        if (names == null)
            return;
        foreach (Grafik.DSGrafik.NAZWA_SZABLONU_PRACYRow row in names)
        {
            templateBox.Items.Add(row);
            // Preselects the row of the template being edited, matched by id.
            if (template != null && row.ID_SZABLONU == template.Id)
                templateBox.SelectedItem = row;
        }
        UpdateOk();
    }

    /// <summary>
    /// OK is offered for a non-empty name that no other position of the table has, with a template.
    /// </summary>
    private void UpdateOk()
    {
        bool free = GetPositionName().Length > 0;
        foreach (Grafik.DSGrafik.STANOWISKO_SZABLON_PRACYRow row in table)
        {
            // Rows in state Deleted are skipped because their columns cannot be read. The original
            // name is allowed, so an edited position can keep its own name.
            if (row.RowState != System.Data.DataRowState.Deleted && row.NAZWA_STANOWISKA == GetPositionName() && row.NAZWA_STANOWISKA != originalName)
                free = false;
        }
        okButton.Enabled = free && templateBox.SelectedItem != null;
    }

    private void OnDialogClosed(object sender, FormClosedEventArgs e)
    {
        if (DialogResult == DialogResult.OK)
        {
            string error;
            Roster2 chosen;
            // The template is read again in full by the chosen id. If that read fails, the
            // template keeps its earlier value (null for a new position) and Confirmed is still
            // raised with it.
            long id = ((Grafik.DSGrafik.NAZWA_SZABLONU_PRACYRow)templateBox.SelectedItem).ID_SZABLONU;
            if (EmployeeDataAccess.LoadSchedule(id, out chosen, out error))
                template = chosen;
            if (confirmed != null)
                confirmed(this, new DataEventArgs(template));
        }
        else if (cancelled != null)
        {
            // A cancel hands back the template the dialog was opened with.
            cancelled(this, new DataEventArgs(template));
        }
    }
}
