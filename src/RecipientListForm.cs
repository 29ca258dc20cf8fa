/*
 * Base dialog for browsing e-mail recipients: it builds a two-column recipient list, a details
 * list, and add, edit, delete and help buttons whose click and selection handlers are empty
 * virtual methods for subclasses to override. Every refresh clears the list and calls the virtual
 * FillRecipientList, after which SelectByEmail or SelectFirstItem selects a row or, when none
 * fits, clears the details and disables edit and delete.
 */
using Grafik.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class RecipientListForm : Form
{
  protected PreviewForm helpWindow;
  private System.ComponentModel.IContainer components;
  private System.Windows.Forms.ColumnHeader nameColumn;
  private System.Windows.Forms.ColumnHeader emailColumn;
  private System.Windows.Forms.Panel headerPanel;
  private System.Windows.Forms.Panel detailsPanel;
  private System.Windows.Forms.Button okButton;
  private System.Windows.Forms.ColumnHeader detailEmptyColumn;
  private System.Windows.Forms.ColumnHeader detailTypeColumn;
  private System.Windows.Forms.ColumnHeader detailValueColumn;
  private System.Windows.Forms.Label detailsLabel;
  private System.Windows.Forms.Label listLabel;
  protected System.Windows.Forms.ListView recipientList;
  protected System.Windows.Forms.ListView detailList;
  protected System.Windows.Forms.Button deleteButton;
  protected System.Windows.Forms.Button editButton;
  protected System.Windows.Forms.Button addButton;
  protected System.Windows.Forms.Label headerLabel;
  protected System.Windows.Forms.ToolTip toolTip;
  private System.Windows.Forms.Button helpButton;

  public RecipientListForm()
  {
    InitializeComponent();
  }

  protected void SetEditButtonsEnabled(bool d)
  {
    editButton.Enabled = d;
    deleteButton.Enabled = d;
  }
  protected virtual bool FillRecipientList()
  {
    return false;
  }
  protected void SelectByEmail(string d)
  {
    // A null or empty address does nothing at all, not even a refresh.
    if (!string.IsNullOrEmpty(d))
    {
      RefreshList();
      if (recipientList.Items.Count > 0)
      {
        int index = FindIndexByEmail(d);
        if (index > -1)
        {
          // Selecting an item raises SelectedIndexChanged, which reaches the subclass through
          // OnSelectedIndexChanged.
          SelectItem(index);
        }
        else
        {
          ClearSelection();
        }
      }
      else
      {
        ClearSelection();
      }
    }
  }
  protected void SelectFirstItem()
  {
    RefreshList();
    if (recipientList.Items.Count > 0)
    {
      SelectItem(0);
    }
    else
    {
      ClearSelection();
    }
  }

  protected virtual void OnFormLoad(object sender, System.EventArgs e)
  {
    this.BackColor = Settings.Default.BackColor;
    toolTip.Active = SettingsStore.GetAutoSave();
  }

  protected virtual void OnHelpClick(object sender, System.EventArgs e)
  {

  }

  protected virtual void OnAddClick(object sender, System.EventArgs e)
  {

  }

  protected virtual void OnEditClick(object sender, System.EventArgs e)
  {

  }

  protected virtual void OnDeleteClick(object sender, System.EventArgs e)
  {

  }

  protected virtual void OnSelectedIndexChanged(object sender, System.EventArgs e)
  {

  }

  private void RefreshList()
  {
    recipientList.Items.Clear();
    FillRecipientList();
  }
  private void SelectItem(int index)
  {
    recipientList.Items[index].Selected = true;
    recipientList.Focus();
  }

  private void ClearSelection()
  {
    detailList.Items.Clear();

    SetEditButtonsEnabled(false);
  }

  /// <summary>
  /// Compares the second column, the e-mail address, by exact case-sensitive equality and returns
  /// the first matching index, or -1 when nothing matches or the list is empty.
  /// </summary>
  private int FindIndexByEmail(string email)
  {
    int index = -1;
    int count = recipientList.Items.Count;
    for (int i = 0; i < count; i++)
    {
      if (recipientList.Items[i].SubItems[1].Text == email)
      {
        index = i;
        break;
      }
    }
    return index;
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing && (components != null))
    {
      components.Dispose();
    }
    base.Dispose(disposing);
  }
  /// <summary>
  /// Column order matters: recipientList shows the name and then the e-mail, so SubItems[1] is the
  /// address, and detailList's first column has zero width, so each detail row's own text is hidden
  /// and its two subitems hold the label and the value.
  /// </summary>
  private void InitializeComponent()
  {
    this.components = new System.ComponentModel.Container();
    this.recipientList = new System.Windows.Forms.ListView();
    this.nameColumn = new System.Windows.Forms.ColumnHeader();
    this.emailColumn = new System.Windows.Forms.ColumnHeader();
    this.addButton = new System.Windows.Forms.Button();
    this.editButton = new System.Windows.Forms.Button();
    this.deleteButton = new System.Windows.Forms.Button();
    this.headerLabel = new System.Windows.Forms.Label();
    this.headerPanel = new System.Windows.Forms.Panel();
    this.detailsPanel = new System.Windows.Forms.Panel();
    this.detailList = new System.Windows.Forms.ListView();
    this.detailEmptyColumn = new System.Windows.Forms.ColumnHeader();
    this.detailTypeColumn = new System.Windows.Forms.ColumnHeader();
    this.detailValueColumn = new System.Windows.Forms.ColumnHeader();
    this.okButton = new System.Windows.Forms.Button();
    this.detailsLabel = new System.Windows.Forms.Label();
    this.listLabel = new System.Windows.Forms.Label();
    this.toolTip = new System.Windows.Forms.ToolTip(this.components);
    this.helpButton = new System.Windows.Forms.Button();

    this.headerPanel.SuspendLayout();
    this.detailsPanel.SuspendLayout();
    this.SuspendLayout();
    // 
    // recipientList
    // 
    this.recipientList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameColumn,
            this.emailColumn});
    this.recipientList.FullRowSelect = true;
    this.recipientList.GridLines = true;
    this.recipientList.HideSelection = false;
    this.recipientList.Location = new System.Drawing.Point(12, 81);
    this.recipientList.MultiSelect = false;
    this.recipientList.Name = "listPOCZTA_ODBIORCY";
    this.recipientList.ShowItemToolTips = true;
    this.recipientList.Size = new System.Drawing.Size(431, 299);
    this.recipientList.TabIndex = 3;
    this.toolTip.SetToolTip(this.recipientList, "Lista wszystkich adresów odbiorców e-mail. Kliknij, aby wybra?.");
    this.recipientList.UseCompatibleStateImageBehavior = false;
    this.recipientList.View = System.Windows.Forms.View.Details;
    this.recipientList.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
    // 
    // nameColumn
    // 
    this.nameColumn.Text = "Nazwa odbiorcy";
    this.nameColumn.Width = 213;
    // 
    // emailColumn
    // 
    this.emailColumn.Text = "Adres e-mail odbiorcy";
    this.emailColumn.Width = 214;
    // 
    // addButton
    // 
    this.addButton.Location = new System.Drawing.Point(467, 81);
    this.addButton.Name = "zrodielUpowaznieia_zmien3";
    this.addButton.Size = new System.Drawing.Size(140, 25);
    this.addButton.TabIndex = 5;
    this.addButton.Text = "&Dodaj nowego odbiorcê";
    this.addButton.UseVisualStyleBackColor = true;
    this.addButton.Click += new System.EventHandler(this.OnAddClick);
    // 
    // editButton
    // 
    this.editButton.Enabled = false;
    this.editButton.Location = new System.Drawing.Point(467, 112);
    this.editButton.Name = "zrodielUpowaznieia_zmien4";
    this.editButton.Size = new System.Drawing.Size(140, 25);
    this.editButton.TabIndex = 6;
    this.editButton.Text = "&Zmieñ odbiorcê";
    this.editButton.UseVisualStyleBackColor = true;
    this.editButton.Click += new System.EventHandler(this.OnEditClick);
    // 
    // deleteButton
    // 
    this.deleteButton.Enabled = false;
    this.deleteButton.Location = new System.Drawing.Point(467, 143);
    this.deleteButton.Name = "zrodielUpowaznieia_zmien5";
    this.deleteButton.Size = new System.Drawing.Size(140, 25);
    this.deleteButton.TabIndex = 7;
    this.deleteButton.Text = "&Usuñ odbiorcê";
    this.deleteButton.UseVisualStyleBackColor = true;
    this.deleteButton.Click += new System.EventHandler(this.OnDeleteClick);
    // 
    // headerLabel
    // 
    this.headerLabel.AutoSize = true;
    this.headerLabel.BackColor = System.Drawing.Color.LightSlateGray;
    this.headerLabel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
    this.headerLabel.Location = new System.Drawing.Point(3, 10);
    this.headerLabel.Name = "odbiorcy_textBoxMiasto";
    this.headerLabel.Size = new System.Drawing.Size(53, 16);
    this.headerLabel.TabIndex = 8;
    this.headerLabel.Text = "Odbiorcy e-mail";
    // 
    // headerPanel
    // 
    this.headerPanel.BackColor = System.Drawing.Color.LightSlateGray;
    this.headerPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
    this.headerPanel.Controls.Add(this.headerLabel);
    this.headerPanel.Location = new System.Drawing.Point(12, 12);
    this.headerPanel.Name = "panel2";
    this.headerPanel.Size = new System.Drawing.Size(615, 39);
    this.headerPanel.TabIndex = 9;
    // 
    // detailsPanel
    // 
    this.detailsPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
    this.detailsPanel.Controls.Add(this.detailList);
    this.detailsPanel.Location = new System.Drawing.Point(12, 419);
    this.detailsPanel.Name = "dane4";
    this.detailsPanel.Size = new System.Drawing.Size(615, 142);
    this.detailsPanel.TabIndex = 11;
    // 
    // detailList
    // 
    this.detailList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.detailEmptyColumn,
            this.detailTypeColumn,
            this.detailValueColumn});
    this.detailList.Enabled = false;
    this.detailList.FullRowSelect = true;
    this.detailList.GridLines = true;
    this.detailList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
    this.detailList.Location = new System.Drawing.Point(-2, -2);
    this.detailList.Name = "powiazaniaKontrahentaHandlowegoList";
    this.detailList.Size = new System.Drawing.Size(615, 141);
    this.detailList.TabIndex = 13;
    this.toolTip.SetToolTip(this.detailList, "Szczegó³y wybranego odbiorcy e-mail.");
    this.detailList.UseCompatibleStateImageBehavior = false;
    this.detailList.View = System.Windows.Forms.View.Details;
    // 
    // detailEmptyColumn
    // 
    this.detailEmptyColumn.Text = "";
    this.detailEmptyColumn.Width = 0;
    // 
    // detailTypeColumn
    // 
    this.detailTypeColumn.Text = "Typ informacji";
    this.detailTypeColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
    this.detailTypeColumn.Width = 250;
    // 
    // detailValueColumn
    // 
    this.detailValueColumn.Text = "Opis informacji";
    this.detailValueColumn.Width = 360;
    // 
    // okButton
    // 
    this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
    this.okButton.Location = new System.Drawing.Point(485, 345);
    this.okButton.Name = "buttonOk";
    this.okButton.Size = new System.Drawing.Size(111, 35);
    this.okButton.TabIndex = 12;
    this.okButton.Text = "&OK";
    this.toolTip.SetToolTip(this.okButton, "Zamknij okno wyboru odbiorców e-mail. Odbiorca oznaczony jako zaznaczony zostanie dodany do listy.");
    this.okButton.UseVisualStyleBackColor = true;
    // 
    // detailsLabel
    // 
    this.detailsLabel.AutoSize = true;
    this.detailsLabel.Location = new System.Drawing.Point(12, 403);
    this.detailsLabel.Name = "szczegoly";
    this.detailsLabel.Size = new System.Drawing.Size(154, 13);
    this.detailsLabel.TabIndex = 13;
    this.detailsLabel.Text = "Szczegó³y odbiorcy e-mail";
    // 
    // listLabel
    // 
    this.listLabel.AutoSize = true;
    this.listLabel.Location = new System.Drawing.Point(12, 65);
    this.listLabel.Name = "tytulAktualnaListaLabel1";
    this.listLabel.Size = new System.Drawing.Size(70, 13);
    this.listLabel.TabIndex = 14;
    this.listLabel.Text = "Lista odbiorców e-mail";
    // 
    // toolTip
    // 
    this.toolTip.ToolTipTitle = "Zasady wyboru odbiorców e-mail";
    // 
    // helpButton
    // 
    this.helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
    this.helpButton.Location = new System.Drawing.Point(516, 174);
    this.helpButton.Name = "button1";
    this.helpButton.Size = new System.Drawing.Size(40, 35);
    this.helpButton.TabIndex = 24;
    this.helpButton.TabStop = false;
    this.helpButton.Text = "?";
    this.helpButton.UseVisualStyleBackColor = true;
    this.helpButton.Click += new System.EventHandler(this.OnHelpClick);
    // 
    // RecipientListForm
    // 
    this.AcceptButton = this.okButton;
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.ClientSize = new System.Drawing.Size(639, 572);
    this.Controls.Add(this.helpButton);
    this.Controls.Add(this.listLabel);
    this.Controls.Add(this.detailsLabel);
    this.Controls.Add(this.okButton);
    this.Controls.Add(this.detailsPanel);
    this.Controls.Add(this.deleteButton);
    this.Controls.Add(this.editButton);
    this.Controls.Add(this.addButton);
    this.Controls.Add(this.recipientList);
    this.Controls.Add(this.headerPanel);
    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
    this.MaximizeBox = false;
    this.MinimizeBox = false;
    this.Name = "SelectEmailODBIORCAForm";
    this.ShowIcon = false;
    this.ShowInTaskbar = false;
    this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
    this.Text = "Odbiorcy email";
    this.Load += new System.EventHandler(this.OnFormLoad);
    this.headerPanel.ResumeLayout(false);
    this.headerPanel.PerformLayout();
    this.detailsPanel.ResumeLayout(false);
    this.ResumeLayout(false);
    this.PerformLayout();
  }
}
