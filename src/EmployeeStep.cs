using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Wizard step of a new schedule: the position (its work template gives the month's plan) and
/// the employees of the schedule. The Templates button opens WorkTemplateForm; its change,
/// confirm and cancel events are passed on, and the lists are read again when it closes.
/// </summary>
internal sealed class EmployeeStep : UserControl
{
    private WorkTemplateForm.TemplateChangedHandler progressRaised;
    private DataChangedHandler loading;
    private DataChangedHandler loaded;
    private ErrorHandler failed;
    private LoadedHandler stepLoaded;

    private readonly Calendar period;
    private Grafik.DSGrafik.TemplateTable templates;
    private readonly ComboBox positionBox = new ComboBox();
    private readonly CheckedListBox employeeList = new CheckedListBox();
    private readonly Button templatesButton = new Button();

    public EmployeeStep(Calendar period)
    {
        this.period = period;
        Size = new Size(420, 300);
        positionBox.DropDownStyle = ComboBoxStyle.DropDownList;
        positionBox.SetBounds(10, 10, 300, 21);
        templatesButton.SetBounds(320, 9, 90, 23);
        templatesButton.Text = "...";
        templatesButton.Click += OnTemplatesClick;
        employeeList.CheckOnClick = true;
        employeeList.SetBounds(10, 40, 400, 250);
        Controls.Add(positionBox);
        Controls.Add(templatesButton);
        Controls.Add(employeeList);
    }

    public void AddProgressRaised(WorkTemplateForm.TemplateChangedHandler handler)
    {
        progressRaised += handler;
    }

    public void AddLoadingHandler(DataChangedHandler handler)
    {
        loading += handler;
    }

    public void AddLoadedHandler(DataChangedHandler handler)
    {
        loaded += handler;
    }

    public void AddFailedHandler(ErrorHandler handler)
    {
        failed += handler;
    }

    public void AddStepLoadedHandler(LoadedHandler handler)
    {
        stepLoaded += handler;
    }

    /// <summary>
    /// The chosen position, or an empty string.
    /// </summary>
    public string GetTitle()
    {
        return positionBox.SelectedIndex < 0 ? string.Empty : positionBox.Text;
    }

    public short GetYear()
    {
        return (short)period.GetYear();
    }

    public byte GetMonth()
    {
        return period.GetMonth();
    }

    /// <summary>
    /// The month's plan from the position's work template; null when it cannot be read.
    /// </summary>
    public CalendarData GetSelection()
    {
        foreach (Grafik.DSGrafik.STANOWISKO_SZABLON_PRACYRow row in templates)
        {
            if (row.NAZWA_STANOWISKA == GetTitle())
            {
                CalendarData plan;
                string error;
                if (EmployeeDataAccess.LoadScheduleById(GetTitle(), GetYear(), GetMonth(), row.ID_SZABLONU, out plan, out error))
                    return plan;
                Fail(error);
            }
        }
        return null;
    }

    /// <summary>
    /// The checked employees.
    /// </summary>
    public ArrayList GetRows()
    {
        return new ArrayList(employeeList.CheckedItems);
    }

    public string[] GetNames()
    {
        return (string[])GetRows().ToArray(typeof(string));
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        LoadLists();
        if (stepLoaded != null)
            stepLoaded(this, EventArgs.Empty);
    }

    private void LoadLists()
    {
        string error;
        if (!EmployeeDataAccess.LoadTemplateTable(out templates, out error))
        {
            Fail(error);
            return;
        }
        positionBox.Items.Clear();
        foreach (Grafik.DSGrafik.STANOWISKO_SZABLON_PRACYRow row in templates)
        {
            if (!positionBox.Items.Contains(row.NAZWA_STANOWISKA))
                positionBox.Items.Add(row.NAZWA_STANOWISKA);
        }
        System.Collections.Generic.List<string> employees = ItemPickerDialog.LoadEmployees(GetYear(), out error);
        if (employees == null)
        {
            Fail(error);
            return;
        }
        employeeList.Items.Clear();
        foreach (string name in employees)
            employeeList.Items.Add(name);
    }

    /// <summary>
    /// Shows a database error as the wizard shows its own, and passes it on.
    /// </summary>
    private void Fail(string error)
    {
        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, error, StringResources.Get(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
        if (failed != null)
            failed(this, new ErrorEventArgs(null, null, error, null, null));
    }

    private void OnTemplatesClick(object sender, EventArgs e)
    {
        using (WorkTemplateForm form = new WorkTemplateForm())
        {
            form.AddTemplateChanged(delegate (object s, WorkTemplateForm.TemplateChangesEventArgs a) { if (progressRaised != null) progressRaised(s, a); });
            form.AddConfirmed(delegate (object s, DataEventArgs a) { if (loading != null) loading(s, a); });
            form.AddCancelled(delegate (object s, DataEventArgs a) { if (loaded != null) loaded(s, a); });
            form.ShowDialog(FindForm());
        }
        LoadLists();
    }
}
