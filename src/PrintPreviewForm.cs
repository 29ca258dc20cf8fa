/*
 * Shows a read-only text in a dialog whose OK button is enabled only while the confirmation box is
 * checked, and can print that same text as a fixed two-page document through a preview dialog. The
 * print handlers share pageCount, currentPage and splitIndex: BeginPrint sets them, each PrintPage
 * call reads and advances them, and EndPrint resets them. The first page gets the text up to a
 * split point found by searching for two markers in turn, and the second page gets the rest.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Printing;
using Grafik;

/// <summary>
/// Read-only holder for an array of entries; the array is stored as passed, not copied, so the
/// caller can still change its elements.
/// </summary>
sealed class RecordGroup
{
    public readonly RecordEntry[] Records;

    public RecordGroup(RecordEntry[] a)
    {
        this.Records = a;
    }
}
sealed class RecordEntry
{
    public readonly bool IsActive;
    public readonly ScheduleControl Record;
    public readonly String Label;

    public RecordEntry(bool a, ScheduleControl e, String @as)
    {
        this.IsActive = a;
        this.Record = e;
        this.Label = @as;
    }
}

public sealed class PrintPreviewForm : Form
{
    /// <summary>
    /// Print state kept between PrintPage calls, since each page is drawn in a separate event and
    /// page two needs the split point found on page one.
    /// </summary>
    int pageCount;
    int currentPage;
    int splitIndex;
    bool isForced;
    IContainer components;
    Button okButton;
    Button cancelButton;
    CheckBox confirmCheckBox;
    TextBox textBox;
    Button printButton;
    PrintDocument printDocument;
    PrintPreviewDialog printPreviewDialog;

    /// <summary>
    /// When a is true the confirmation box starts checked and cannot be changed.
    /// </summary>
    public PrintPreviewForm(bool a)
    {
        this.InitializeComponent();
        this.isForced = a;
    }

    void PrintPreviewForm_Load( object a, EventArgs e )
    {
        this.Icon = UiResources.IconResource04();
        this.textBox.Text = UiResources.TextResource32();
        this.textBox.Select(0, 0);
        if (this.isForced)
        {
            // Setting Checked to true raises CheckedChanged, which enables OK, so OK is disabled
            // again on the line after.
            this.confirmCheckBox.Checked = true;
            this.confirmCheckBox.Enabled = false;
            this.okButton.Enabled = false;
        }
        else
        {
            this.confirmCheckBox.Enabled = true;
            this.confirmCheckBox.Checked = false;
            this.okButton.Enabled = false;
        }
    }
    void confirmCheckBox_CheckedChanged( object a, EventArgs e )
    {
        this.okButton.Enabled = this.confirmCheckBox.Checked;
    }
    void printButton_Click( object a, EventArgs e )
    {
        this.printDocument.DocumentName = StringResources.GetString(563519072);
        this.printPreviewDialog.Icon = UiResources.IconResource04();
        // Only a warning: the preview still opens for a non-A4 landscape page.
        if ((this.printDocument.DefaultPageSettings.PaperSize.Kind != PaperKind.A4) && this.printDocument.DefaultPageSettings.Landscape)
        {
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563547185), StringResources.GetString(563519072), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        this.printPreviewDialog.ShowDialog();
    }
    void printPreviewDialog_Load( object a, EventArgs e )
    {
        // Only the dialog's direct child controls are recolored; the preview surface gets its own
        // color, every other control the control color.
        Control.ControlCollection controls = ((Form) a).Controls;
        foreach (Control control in controls)
        {
            if (control is PrintPreviewControl)
            {
                control.BackColor = Grafik.Properties.Settings.Default.BackColor2;
            }
            else
            {
                control.BackColor = Grafik.Properties.Settings.Default.BackColorControl;
            }
        }
    }
    /// <summary>
    /// A preview dialog can print more than once (preview, then real print), so the counters are
    /// set again at the start of each run.
    /// </summary>
    void printDocument_BeginPrint( object a, PrintEventArgs e )
    {
        this.currentPage = 1;
        this.pageCount = 2;
        this.splitIndex = 0;
        return;
    }
    void printDocument_QueryPageSettings( object a, QueryPageSettingsEventArgs e )
    {
    }
    void printDocument_PrintPage( object a, PrintPageEventArgs e )
    {
        String txt = String.Empty;
        String dataText = UiResources.TextResource32();
        Graphics g = e.Graphics;
        Font my1Font = new Font(StringResources.GetString(563569743), 10f);
        RectangleF theRect = new Rectangle(new Point(e.MarginBounds.Left, e.MarginBounds.Top + 50), new Size(e.MarginBounds.Width, e.MarginBounds.Height - 50));
        g.DrawString(this.currentPage + StringResources.GetString(563558335) + this.pageCount, my1Font, Brushes.Black, (float) ((e.MarginBounds.Width / 2) + e.MarginBounds.Left), (float) e.MarginBounds.Top);
        if (this.currentPage == 1)
        {
            // Finds the first marker, then the second marker at or after it; page one ends just
            // after the character at that index.
            this.splitIndex = dataText.IndexOf(StringResources.GetString(563519066));
            this.splitIndex = dataText.IndexOf(StringResources.GetString(563556520), this.splitIndex);
            txt = dataText.Substring(0, this.splitIndex + 1);
        }
        else
        {
            // Page two starts one character after the split and drops leading line breaks so it
            // does not open with blank lines.
            txt = dataText.Substring(this.splitIndex + 1).TrimStart(new char[] { '\n', '\r' });
        }
        g.DrawString(txt, my1Font, Brushes.Black, theRect);
        // With pageCount 2: page one sees 1 < 2 and asks for another page, page two sees 2 < 2 and
        // stops.
        e.HasMorePages = this.currentPage < this.pageCount;
        this.currentPage++;
    }
    void printDocument_EndPrint( object a, PrintEventArgs e )
    {
        this.pageCount = 0;
        this.currentPage = 1;
        this.splitIndex = 0;
    }

    protected override void Dispose(bool a)
    {
        if (a && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(a);
    }
    void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintPreviewForm));
        this.okButton = new System.Windows.Forms.Button();
        this.cancelButton = new System.Windows.Forms.Button();
        this.confirmCheckBox = new System.Windows.Forms.CheckBox();
        this.textBox = new System.Windows.Forms.TextBox();
        this.printButton = new System.Windows.Forms.Button();
        this.printDocument = new System.Drawing.Printing.PrintDocument();
        this.printPreviewDialog = new System.Windows.Forms.PrintPreviewDialog();
        this.SuspendLayout();
        this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.okButton.Enabled = false;
        this.okButton.Location = new System.Drawing.Point(606, 706);
        this.okButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
        this.okButton.Name = StringResources.GetString(563547329);
        this.okButton.Size = new System.Drawing.Size(86, 30);
        this.okButton.TabIndex = 3;
        this.okButton.Text = StringResources.GetString(563570978);
        this.okButton.UseVisualStyleBackColor = true;
        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.Location = new System.Drawing.Point(513, 706);
        this.cancelButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
        this.cancelButton.Name = StringResources.GetString(563519051);
        this.cancelButton.Size = new System.Drawing.Size(86, 30);
        this.cancelButton.TabIndex = 2;
        this.cancelButton.Text = StringResources.GetString(563570573);
        this.cancelButton.UseVisualStyleBackColor = true;
        this.confirmCheckBox.AutoSize = true;
        this.confirmCheckBox.Location = new System.Drawing.Point(14, 712);
        this.confirmCheckBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
        this.confirmCheckBox.Name = StringResources.GetString(563519035);
        this.confirmCheckBox.Size = new System.Drawing.Size(149, 17);
        this.confirmCheckBox.TabIndex = 1;
        this.confirmCheckBox.Text = StringResources.GetString(563518998);
        this.confirmCheckBox.UseVisualStyleBackColor = true;
        this.confirmCheckBox.CheckedChanged += new System.EventHandler(this.confirmCheckBox_CheckedChanged);
        this.textBox.BackColor = System.Drawing.SystemColors.Window;
        this.textBox.Font = new System.Drawing.Font(StringResources.GetString(563519467), 10.2f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        this.textBox.Location = new System.Drawing.Point(14, 16);
        this.textBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
        this.textBox.Multiline = true;
        this.textBox.Name = StringResources.GetString(563519449);
        this.textBox.ReadOnly = true;
        this.textBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.textBox.Size = new System.Drawing.Size(677, 670);
        this.textBox.TabIndex = 0;
        this.printButton.Location = new System.Drawing.Point(253, 706);
        this.printButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
        this.printButton.Name = StringResources.GetString(563549101);
        this.printButton.Size = new System.Drawing.Size(183, 30);
        this.printButton.TabIndex = 4;
        this.printButton.Text = StringResources.GetString(563519415);
        this.printButton.UseVisualStyleBackColor = true;
        this.printButton.Click += new System.EventHandler(this.printButton_Click);
        this.printDocument.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.printDocument_BeginPrint);
        this.printDocument.EndPrint += new System.Drawing.Printing.PrintEventHandler(this.printDocument_EndPrint);
        this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument_PrintPage);
        this.printDocument.QueryPageSettings += new System.Drawing.Printing.QueryPageSettingsEventHandler(this.printDocument_QueryPageSettings);
        this.printPreviewDialog.AutoScrollMargin = new System.Drawing.Size(0, 0);
        this.printPreviewDialog.AutoScrollMinSize = new System.Drawing.Size(0, 0);
        this.printPreviewDialog.ClientSize = new System.Drawing.Size(400, 300);
        this.printPreviewDialog.Document = this.printDocument;
        this.printPreviewDialog.Enabled = true;
        this.printPreviewDialog.Icon = ((System.Drawing.Icon)(resources.GetObject(StringResources.GetString(563547890))));
        this.printPreviewDialog.Name = StringResources.GetString(563519418);
        this.printPreviewDialog.Visible = false;
        this.printPreviewDialog.Load += new System.EventHandler(this.printPreviewDialog_Load);
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(705, 756);
        this.Controls.Add(this.printButton);
        this.Controls.Add(this.textBox);
        this.Controls.Add(this.confirmCheckBox);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.okButton);
        this.Font = new System.Drawing.Font(StringResources.GetString(563569743), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = StringResources.GetString(563519377);
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = StringResources.GetString(563519375);
        this.Load += new System.EventHandler(this.PrintPreviewForm_Load);
        this.ResumeLayout(false);
        this.PerformLayout();

    }
}
