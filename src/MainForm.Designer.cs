using Grafik;
using Grafik.DSGrafikTableAdapters;

partial class MainForm
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
        this.saveButton = new System.Windows.Forms.Button();
        this.closeButton = new System.Windows.Forms.Button();
        this.noteGroup = new GroupPanel();
        this.noteLabel = new System.Windows.Forms.Label();
        this.dbButton = new System.Windows.Forms.Button();
        this.titlePanel = new System.Windows.Forms.Panel();
        this.titleLabel = new System.Windows.Forms.Label();
        this.daysRadioButton = new System.Windows.Forms.RadioButton();
        this.hoursRadioButton = new System.Windows.Forms.RadioButton();
        this.displayGroup = new GroupPanel();
        this.dutyGrid = new System.Windows.Forms.DataGridView();
        this.yearComboBox = new System.Windows.Forms.ComboBox();
        this.yearBindingSource = new System.Windows.Forms.BindingSource(this.components);
        this.dsGrafik = new Grafik.DSGrafik();
        this.yearAdapter = new DataAdapterHost();
        this.noteGroup.SuspendLayout();
        this.titlePanel.SuspendLayout();
        this.displayGroup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.dutyGrid)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.yearBindingSource)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.dsGrafik)).BeginInit();
        this.SuspendLayout();
        // 
        // saveButton
        // 
        this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.saveButton.Location = new System.Drawing.Point(650, 627);
        this.saveButton.Name = "ffsave";
        this.saveButton.Size = new System.Drawing.Size(110, 30);
        this.saveButton.TabIndex = 1;
        this.saveButton.Text = "Zapisz zmiany";
        this.saveButton.UseVisualStyleBackColor = true;
        this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
        // 
        // closeButton
        // 
        this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.closeButton.Location = new System.Drawing.Point(534, 627);
        this.closeButton.Name = "ffcancel";
        this.closeButton.Size = new System.Drawing.Size(110, 30);
        this.closeButton.TabIndex = 0;
        this.closeButton.Text = "Zamknij";
        this.closeButton.UseVisualStyleBackColor = true;
        this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
        // 
        // noteGroup
        // 
        this.noteGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.noteGroup.Controls.Add(this.noteLabel);
        this.noteGroup.BorderColor = System.Drawing.Color.White;
        this.noteGroup.Location = new System.Drawing.Point(12, 56);
        this.noteGroup.Name = "sn1";
        this.noteGroup.Size = new System.Drawing.Size(748, 57);
        this.noteGroup.TabIndex = 4;
        this.noteGroup.TabStop = false;
        this.noteGroup.Text = "Pole wyboru wymagane.";
        // 
        // noteLabel
        // 
        this.noteLabel.AutoSize = true;
        this.noteLabel.ForeColor = System.Drawing.Color.Red;
        this.noteLabel.Location = new System.Drawing.Point(6, 25);
        this.noteLabel.Name = "ando1";
        this.noteLabel.Size = new System.Drawing.Size(294, 13);
        this.noteLabel.TabIndex = 0;
        this.noteLabel.Text = "Ta karta dotyczy wyłącznie dyżurów Członków Załogi Nawigacyjnej " +
"."; 
        // 
        // dbButton
        // 
        this.dbButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.dbButton.Location = new System.Drawing.Point(12, 622);
        this.dbButton.Name = "ffdb22";
        this.dbButton.Size = new System.Drawing.Size(40, 35);
        this.dbButton.TabIndex = 5;
        this.dbButton.Text = "DB";
        this.dbButton.UseVisualStyleBackColor = true;
        this.dbButton.Click += new System.EventHandler(this.dbButton_Click);
        // 
        // titlePanel
        // 
        this.titlePanel.BackgroundImage = (System.Drawing.Image)UiResources.ImageResource14();
        this.titlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        this.titlePanel.Controls.Add(this.titleLabel);
        this.titlePanel.Location = new System.Drawing.Point(12, 18);
        this.titlePanel.Name = "ffrcb1";
        this.titlePanel.Size = new System.Drawing.Size(400, 25);
        this.titlePanel.TabIndex = 6;
        // 
        // titleLabel
        // 
        this.titleLabel.AutoSize = true;
        this.titleLabel.BackColor = System.Drawing.Color.Transparent;
        this.titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        this.titleLabel.ForeColor = System.Drawing.Color.MidnightBlue;
        this.titleLabel.Location = new System.Drawing.Point(1, 4);
        this.titleLabel.Name = "ffrclb1";
        this.titleLabel.Size = new System.Drawing.Size(290, 16);
        this.titleLabel.TabIndex = 0;
        this.titleLabel.Text = "Gafik dyżurów ramowych Członków Załogi Nawigacyjnej";
        // 
        // daysRadioButton
        // 
        this.daysRadioButton.AutoSize = true;
        this.daysRadioButton.Location = new System.Drawing.Point(133, 19);
        this.daysRadioButton.Name = "ffrdb2";
        this.daysRadioButton.Size = new System.Drawing.Size(41, 17);
        this.daysRadioButton.TabIndex = 1;
        this.daysRadioButton.Text = "zic";
        this.daysRadioButton.UseVisualStyleBackColor = true;
        this.daysRadioButton.CheckedChanged += new System.EventHandler(this.displayRadioButton_CheckedChanged);
        // 
        // hoursRadioButton
        // 
        this.hoursRadioButton.AutoSize = true;
        this.hoursRadioButton.Checked = true;
        this.hoursRadioButton.Location = new System.Drawing.Point(22, 19);
        this.hoursRadioButton.Name = "ffrdb1";
        this.hoursRadioButton.Size = new System.Drawing.Size(63, 17);
        this.hoursRadioButton.TabIndex = 0;
        this.hoursRadioButton.TabStop = true;
        this.hoursRadioButton.Text = "dni tyg";
        this.hoursRadioButton.UseVisualStyleBackColor = true;
        this.hoursRadioButton.CheckedChanged += new System.EventHandler(this.displayRadioButton_CheckedChanged);
        // 
        // displayGroup
        // 
        this.displayGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.displayGroup.Controls.Add(this.daysRadioButton);
        this.displayGroup.Controls.Add(this.hoursRadioButton);
        this.displayGroup.BorderColor = System.Drawing.Color.White;
        this.displayGroup.Location = new System.Drawing.Point(554, 5);
        this.displayGroup.Name = "sn2";
        this.displayGroup.Size = new System.Drawing.Size(206, 45);
        this.displayGroup.TabIndex = 81;
        this.displayGroup.TabStop = false;
        this.displayGroup.Text = "Wyświetlaj w liczbach jako:";
        // 
        // dutyGrid
        // 
        this.dutyGrid.AllowUserToAddRows = false;
        dataGridViewCellStyle1.BackColor = System.Drawing.Color.Gainsboro;
        this.dutyGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
        this.dutyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.dutyGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
        this.dutyGrid.BackgroundColor = System.Drawing.Color.LightGray;
        dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle2.BackColor = System.Drawing.Color.Silver;
        dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
        dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.dutyGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
        this.dutyGrid.ColumnHeadersHeight = 25;
        this.dutyGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle3.BackColor = System.Drawing.Color.WhiteSmoke;
        dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
        dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
        this.dutyGrid.DefaultCellStyle = dataGridViewCellStyle3;
        this.dutyGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnF2;
        this.dutyGrid.GridColor = System.Drawing.Color.DimGray;
        this.dutyGrid.Location = new System.Drawing.Point(12, 132);
        this.dutyGrid.Name = "ffrdgv";
        dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle4.BackColor = System.Drawing.Color.Silver;
        dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
        dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.dutyGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
        this.dutyGrid.RowHeadersWidth = 30;
        this.dutyGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
        this.dutyGrid.Size = new System.Drawing.Size(748, 484);
        this.dutyGrid.TabIndex = 82;
        this.dutyGrid.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dutyGrid_CellValidating);
        this.dutyGrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dutyGrid_DataError);
        this.dutyGrid.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dutyGrid_RowValidating);
        this.dutyGrid.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dutyGrid_UserDeletedRow);
        // 
        // yearComboBox
        // 
        this.yearComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.yearComboBox.DataSource = this.yearBindingSource;
        this.yearComboBox.DisplayMember = "ROK";
        this.yearComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.yearComboBox.FormattingEnabled = true;
        this.yearComboBox.Location = new System.Drawing.Point(419, 20);
        this.yearComboBox.Name = "ffrcbo1";
        this.yearComboBox.Size = new System.Drawing.Size(129, 21);
        this.yearComboBox.TabIndex = 84;
        this.yearComboBox.ValueMember = "ROK";
        this.yearComboBox.SelectedIndexChanged += new System.EventHandler(this.yearComboBox_SelectedIndexChanged);
        // 
        // yearBindingSource
        // 
        this.yearBindingSource.DataMember = "ROK";
        this.yearBindingSource.DataSource = this.dsGrafik;
        // 
        // dsGrafik
        // 
        this.dsGrafik.CaseSensitive = true;
        this.dsGrafik.DataSetName = "DSGrafik";
        this.dsGrafik.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
        // 
        // yearAdapter
        // 
        this.yearAdapter.ClearBeforeFill = true;
        // 
        // MainForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(772, 669);
        this.Controls.Add(this.yearComboBox);
        this.Controls.Add(this.dutyGrid);
        this.Controls.Add(this.displayGroup);
        this.Controls.Add(this.titlePanel);
        this.Controls.Add(this.dbButton);
        this.Controls.Add(this.noteGroup);
        this.Controls.Add(this.saveButton);
        this.Controls.Add(this.closeButton);
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(780, 500);
        this.Name = "ff";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = "Moje dyżury";
        this.Load += new System.EventHandler(this.MainForm_Load);
        this.LocationChanged += new System.EventHandler(this.MainForm_LocationChanged);
        this.SizeChanged += new System.EventHandler(this.MainForm_SizeChanged);
        this.noteGroup.ResumeLayout(false);
        this.noteGroup.PerformLayout();
        this.titlePanel.ResumeLayout(false);
        this.titlePanel.PerformLayout();
        this.displayGroup.ResumeLayout(false);
        this.displayGroup.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.dutyGrid)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.yearBindingSource)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.dsGrafik)).EndInit();
        this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Button saveButton;
    private System.Windows.Forms.Button closeButton;
    private GroupPanel noteGroup;
    private System.Windows.Forms.Label noteLabel;
    private System.Windows.Forms.Button dbButton;
    private System.Windows.Forms.Panel titlePanel;
    private System.Windows.Forms.Label titleLabel;
    private System.Windows.Forms.RadioButton daysRadioButton;
    private System.Windows.Forms.RadioButton hoursRadioButton;
    private GroupPanel displayGroup;
    private System.Windows.Forms.DataGridView dutyGrid;
    private System.Windows.Forms.ComboBox yearComboBox;
    private System.Windows.Forms.BindingSource yearBindingSource;
    private Grafik.DSGrafik dsGrafik;
    private DataAdapterHost yearAdapter;
}
