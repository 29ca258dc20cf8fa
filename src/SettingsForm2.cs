/*
 * Lets the user pick an entry from a list loaded from a report table, confirm a warning, and run a
 * generation step for the chosen entry. On success, subscribers added through AddItemChosen are
 * told which entry was used, and the list is reloaded; on failure the returned error text is
 * shown. The list is filled through the session host when the form loads, and OK is disabled if
 * the list comes back empty. A help button opens at most one non-modal text window at a time.
 */
using Grafik;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Drawing.Printing;
using Grafik.DSGrafikTableAdapters;

public sealed class SettingsForm2 : Form
{
    /// <summary>
    /// Adds and removes handlers with a retry loop: the combined delegate is stored only if
    /// itemChosen still holds the value read, so two threads subscribing at once cannot lose each
    /// other's handler.
    /// </summary>
    public void AddItemChosen ( ErrorHandler a )
    {
        ErrorHandler e = itemChosen;
        ErrorHandler @as;
        do {
            @as = e;
            ErrorHandler by = (ErrorHandler)System.Delegate.Combine(@as, a);
            e = System.Threading.Interlocked.CompareExchange<ErrorHandler>(ref itemChosen, by, @as);
        } while(e != @as);
    }
    public void RemoveItemChosen ( ErrorHandler a )
    {
        ErrorHandler e = itemChosen;
        ErrorHandler @as;
        do {
            @as = e;
            ErrorHandler by = (ErrorHandler)System.Delegate.Remove(@as, a);
            e = System.Threading.Interlocked.CompareExchange<ErrorHandler>(ref itemChosen, by, @as);
        } while(e != @as);
    }
    ErrorHandler itemChosen;
    PreviewForm previewForm;

    public SettingsForm2()
    {
        this.InitializeComponent();
        this.sessionHost.SetConnection(EmployeeDataAccess.GetConnection());
    }

    void SettingsForm2_Load( object a, EventArgs e )
    {
        this.BackColor = Grafik.Properties.Settings.Default.BackColor;
        sessionHost.LoadTable(this.dataSet.GetReportTable());
        if (this.comboBox.Items.Count == 0)
        {
            this.okButton.Enabled = false;
        }
    }
    void helpButton_Click( object a, EventArgs e )
    {
        // The field is cleared when the window closes, so the next click opens a new one instead
        // of a second copy.
        if (this.previewForm == null)
        {
            this.previewForm = new PreviewForm(this.Text, UiResources.TextResource05(), new Size(400, 130), PreviewForm.PreviewMode.Text);
            this.previewForm.FormClosed += new FormClosedEventHandler(previewForm_FormClosed);
            this.previewForm.Show(this);
        }
    }
    void previewForm_FormClosed( object a, FormClosedEventArgs e )
    {
        this.previewForm = null;
    }
    void okButton_Click( object a, EventArgs e )
    {
        String msg = StringResources.GetString(563513455);
        DialogResult dr = MessageBoxHelper.Show(this, FormStartPosition.CenterParent, msg, StringResources.GetString(563513706), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
        if (dr == DialogResult.OK)
        {
            // The combo box's text, not its selected value, is what is passed on for generation
            // and to listeners.
            String srcIndex = this.comboBox.Text;
            String errMsg = null;
            bool isGenerate = EmployeeDataAccess.TryGenerate(srcIndex, out errMsg);
            // After a successful generation listeners are notified when a handler is attached,
            // and the list is reloaded.
            if (isGenerate)
            {
                // Copied to a local so a handler removed between the null check and the call
                // cannot cause a null call.
                ErrorHandler handler = this.itemChosen;
                if (handler != null)
                {
                    // Only the last argument carries data; the other four are null.
                    handler( this, new ErrorEventArgs(null, null, null, null, srcIndex));
                }
                this.sessionHost.LoadTable(this.dataSet.GetReportTable());
            }
            else
            {
                MessageBoxHelper.Show(this, FormStartPosition.CenterParent, errMsg, StringResources.GetString(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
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
        this.components = new Container();
        this.headerPanel = new Panel();
        this.headerLabel = new Label();
        this.helpButton = new Button();
        this.okButton = new Button();
        this.cancelButton = new Button();
        this.groupPanel = new GroupPanel();
        this.comboBox = new ComboBox();
        this.bindingSource = new BindingSource(this.components);
        this.dataSet = new Grafik.DSGrafik();
        this.sessionHost = new SessionHost();
        this.headerPanel.SuspendLayout();
        this.groupPanel.SuspendLayout();
        ((ISupportInitialize) this.bindingSource).BeginInit();
        ((ISupportInitialize) this.dataSet).BeginInit();
        base.SuspendLayout();
        this.headerPanel.BackgroundImage = UiResources.ImageResource14();
        this.headerPanel.BackgroundImageLayout = ImageLayout.Stretch;
        this.headerPanel.Controls.Add(this.headerLabel);
        this.headerPanel.Location = new Point(0x10, 0x16);
        this.headerPanel.Margin = new Padding(4, 4, 4, 4);
        this.headerPanel.Name = StringResources.GetString(563511872);
        this.headerPanel.Size = new Size(0x215, 0x1f);
        this.headerPanel.TabIndex = 2;
        this.headerLabel.AutoSize = true;
        this.headerLabel.BackColor = Color.Transparent;
        this.headerLabel.Font = new Font(StringResources.GetString(563569743), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0xee);
        this.headerLabel.ForeColor = Color.MidnightBlue;
        this.headerLabel.Location = new Point(1, 5);
        this.headerLabel.Margin = new Padding(4, 0, 4, 0);
        this.headerLabel.Name = StringResources.GetString(563570047);
        this.headerLabel.Size = new Size(0x125, 20);
        this.headerLabel.TabIndex = 0;
        this.headerLabel.Text = StringResources.GetString(563513623);
        this.helpButton.Location = new Point(0x10, 0xc5);
        this.helpButton.Margin = new Padding(4, 4, 4, 4);
        this.helpButton.Name = StringResources.GetString(563570638);
        this.helpButton.Size = new Size(0x35, 0x2b);
        this.helpButton.TabIndex = 0x10;
        this.helpButton.Text = StringResources.GetString(563570608);
        this.helpButton.UseVisualStyleBackColor = true;
        this.helpButton.Click += new EventHandler(helpButton_Click);
        this.okButton.Location = new Point(0x193, 0xcb);
        this.okButton.Margin = new Padding(4, 4, 4, 4);
        this.okButton.Name = StringResources.GetString(563570616);
        this.okButton.Size = new Size(0x93, 0x25);
        this.okButton.TabIndex = 14;
        this.okButton.Text = StringResources.GetString(563554287);
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Click += new EventHandler(okButton_Click);
        this.cancelButton.DialogResult = DialogResult.Cancel;
        this.cancelButton.Location = new Point(0xf8, 0xcb);
        this.cancelButton.Margin = new Padding(4, 4, 4, 4);
        this.cancelButton.Name = StringResources.GetString(563570589);
        this.cancelButton.Size = new Size(0x93, 0x25);
        this.cancelButton.TabIndex = 15;
        this.cancelButton.Text = StringResources.GetString(563552465);
        this.cancelButton.UseVisualStyleBackColor = true;
        this.groupPanel.Controls.Add(this.comboBox);
        this.groupPanel.SetBorderColor(Color.White);
        this.groupPanel.Location = new Point(0x10, 0x55);
        this.groupPanel.Margin = new Padding(4, 4, 4, 4);
        this.groupPanel.Name = StringResources.GetString(563514530);
        this.groupPanel.Padding = new Padding(4, 4, 4, 4);
        this.groupPanel.Size = new Size(0x215, 0x5e);
        this.groupPanel.TabIndex = 0x11;
        this.groupPanel.TabStop = false;
        this.groupPanel.Text = StringResources.GetString(563521705);
        this.comboBox.DataSource = this.bindingSource;
        this.comboBox.DisplayMember = StringResources.GetString(563580076);
        this.comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBox.FormattingEnabled = true;
        this.comboBox.Location = new Point(0x24, 0x26);
        this.comboBox.Margin = new Padding(4, 4, 4, 4);
        this.comboBox.MaxDropDownItems = 0x30;
        this.comboBox.Name = StringResources.GetString(563514066);
        this.comboBox.Size = new Size(0x1d0, 0x18);
        this.comboBox.TabIndex = 0;
        this.comboBox.ValueMember = StringResources.GetString(563580076);
        this.bindingSource.DataMember = StringResources.GetString(563583041);
        this.bindingSource.DataSource = this.dataSet;
        this.dataSet.CaseSensitive = true;
        this.dataSet.DataSetName = StringResources.GetString(563509647);
        this.dataSet.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
        this.sessionHost.SetActive(true);
        this.AcceptButton = this.okButton;
        this.AutoScaleDimensions = new SizeF(8f, 16f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.cancelButton;
        base.ClientSize = new Size(0x23c, 0xfe);
        base.Controls.Add(this.groupPanel);
        base.Controls.Add(this.helpButton);
        base.Controls.Add(this.okButton);
        base.Controls.Add(this.cancelButton);
        base.Controls.Add(this.headerPanel);
        base.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.Margin = new Padding(4, 4, 4, 4);
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        base.Name = StringResources.GetString(563514063);
        base.ShowIcon = false;
        base.ShowInTaskbar = false;
        base.StartPosition = FormStartPosition.CenterParent;
        this.Text = StringResources.GetString(563514045);
        base.Load += new EventHandler(this.SettingsForm2_Load);
        this.headerPanel.ResumeLayout(false);
        this.headerPanel.PerformLayout();
        this.groupPanel.ResumeLayout(false);
        ((ISupportInitialize) this.bindingSource).EndInit();
        ((ISupportInitialize) this.dataSet).EndInit();
        base.ResumeLayout(false);
    }

    IContainer components;
    Panel headerPanel;
    Label headerLabel;
    Button helpButton;
    Button okButton;
    Button cancelButton;
    GroupPanel groupPanel;
    ComboBox comboBox;
    Grafik.DSGrafik dataSet;
    BindingSource bindingSource;
    SessionHost sessionHost;
}
