using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Grafik;

/// <summary>
/// Chooses a position and one of the months it has a schedule for, both read from the database.
/// OK raises DocumentSelected and leaves closing to the subscriber, which disposes the dialog once
/// the document is shown. The dialog is not ready when the positions cannot be read.
/// </summary>
internal sealed class OpenDocumentDialog : Form
{
    public delegate void DocumentSelectedHandler(OpenDocumentDialog sender, DocumentSelectedEventArgs e);

    public sealed class DocumentSelectedEventArgs : EventArgs
    {
    }

    private ComboBox positionBox = new ComboBox();
    private ListBox monthList = new ListBox();
    private Label messageLabel = new Label();
    private Button okButton = new Button();
    private NameRecord[] months = new NameRecord[0];
    private bool ready;
    private string errorText;
    private DocumentSelectedHandler documentSelected;

    public OpenDocumentDialog()
    {
        Text = "Wyniki grafiku";
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = MinimizeBox = ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        ClientSize = new Size(300, 320);
        positionBox.DropDownStyle = ComboBoxStyle.DropDownList;
        positionBox.SetBounds(12, 12, 276, 21);
        positionBox.SelectedIndexChanged += OnPositionChanged;
        monthList.SetBounds(12, 42, 276, 210);
        monthList.SelectedIndexChanged += OnMonthChanged;
        messageLabel.SetBounds(12, 256, 276, 20);
        okButton.Text = "OK";
        okButton.Enabled = false;
        okButton.SetBounds(122, 284, 80, 26);
        okButton.Click += OnOkClick;
        Button cancelButton = new Button();
        cancelButton.Text = "Anuluj";
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.SetBounds(208, 284, 80, 26);
        Controls.AddRange(new Control[] { positionBox, monthList, messageLabel, okButton, cancelButton });
        AcceptButton = okButton;
        CancelButton = cancelButton;
        DSGrafik.ScheduleDataSet positions = new DSGrafik.ScheduleDataSet();
        ready = EmployeeDataAccess.LoadPositions(positions, out errorText);
        if (ready)
        {
            foreach (DSGrafik.STANOWISKARow row in positions.Rows)
            {
                positionBox.Items.Add(row.NAZWA);
            }
            if (positionBox.Items.Count > 0)
            {
                positionBox.SelectedIndex = 0;
            }
        }
    }

    public bool IsReady()
    {
        return ready;
    }

    public string GetErrorText()
    {
        return errorText;
    }

    public void AddDocumentSelected(DocumentSelectedHandler handler)
    {
        documentSelected += handler;
    }

    /// <summary>
    /// The chosen position, or null.
    /// </summary>
    public string GetRosterName()
    {
        return (string)positionBox.SelectedItem;
    }

    /// <summary>
    /// The chosen month, or null.
    /// </summary>
    public Calendar GetPeriod()
    {
        if (monthList.SelectedIndex < 0)
        {
            return null;
        }
        NameRecord month = months[monthList.SelectedIndex];
        return Calendar.ForMonth(month.Start, (byte)month.Finish);
    }

    private void OnPositionChanged(object sender, EventArgs e)
    {
        monthList.Items.Clear();
        messageLabel.Text = string.Empty;
        string error;
        if (!EmployeeDataAccess.LoadPositionMonths(GetRosterName(), out months, out error))
        {
            months = new NameRecord[0];
            messageLabel.Text = error;
        }
        foreach (NameRecord month in months)
        {
            monthList.Items.Add(CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(month.Finish) + " " + month.Start);
        }
        okButton.Enabled = false;
    }

    private void OnMonthChanged(object sender, EventArgs e)
    {
        okButton.Enabled = monthList.SelectedIndex >= 0;
    }

    private void OnOkClick(object sender, EventArgs e)
    {
        if (documentSelected != null && GetPeriod() != null)
        {
            documentSelected(this, new DocumentSelectedEventArgs());
        }
    }
}
