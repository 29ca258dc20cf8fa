/*
 * Concrete recipient dialog that lists e-mail recipients, shows the selected one's details, and
 * adds, edits or deletes recipients through EmployeeDataAccess. On load it shows the table passed
 * to the constructor, but every later refresh reloads from the database and replaces that table,
 * so GetRecipients returns whichever table was shown last. The recipients field backs both the
 * list and ShowDetails, which looks up the selected row in it by e-mail address.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using static Grafik.DSGrafik;
using Grafik;

internal sealed class RecipientsForm : RecipientListForm
{
  private EMAIL_ODBIORCADataTable recipients;

  public RecipientsForm(EMAIL_ODBIORCADataTable d)
  {
    // A null argument becomes an empty table, so FillFromTable and ShowDetails can iterate over it
    // without a null check.
    recipients =  d ?? new EMAIL_ODBIORCADataTable();
  }

  public EMAIL_ODBIORCADataTable GetRecipients()
  {
    return recipients;
  }

  protected override void OnFormLoad(object sender, System.EventArgs e)
  {
    base.OnFormLoad(sender, e);
    this.Text = "Wybór odbiorców email";
    headerLabel.Text = "Odbiorcy email";

    toolTip.SetToolTip(deleteButton, "Usuñ wybranego odbiorcê email.");
    toolTip.SetToolTip(editButton, "Zmieñ wybranego odbiorcê email.");
    toolTip.SetToolTip(addButton, "Dodaj nowego odbiorcê email.");
    // The first fill uses the constructor's table rather than the database; base.OnFormLoad runs
    // first so the settings colour and tooltip state are already applied.
    FillFromTable();
  }

  protected override void OnAddClick(object sender, System.EventArgs e)
  {
    base.OnAddClick(sender, e);

    AddRecipientForm addForm = new AddRecipientForm();
    try
    {
      // On OK the new address is selected after a database reload; any other result just returns
      // focus to the list.
      if (addForm.ShowDialog(this) == DialogResult.OK)
      {
        //Zaznaczenie dodanego emaila w formie
        SelectByEmail(addForm.GetSavedEmail());
      }
      else
      {
        recipientList.Focus();
      }
    }
    finally
    {
      ((IDisposable)addForm).Dispose();
    }
  }
  protected override void OnEditClick(object sender, System.EventArgs e)
  {
    base.OnEditClick(sender, e);

    this.Cursor = Cursors.WaitCursor;

    // Assumes a selected row, which holds because edit is enabled only while a row is selected
    // (see OnSelectedIndexChanged); the cursor is set back to Default at the end of the method.
    ListView.SelectedListViewItemCollection slice = this.recipientList.SelectedItems;

    ListViewItem selectedItem = slice[0];
    string email = selectedItem.SubItems[1].Text;
    EMAIL_ODBIORCADataTable dataTable = null;
    string komunikat = null;
    // The recipient is reread from the database by address instead of taken from the list, and the
    // edit dialog opens only if at least one row comes back; with zero rows nothing is shown.
    if (EmployeeDataAccess.LoadRecipientByEmail(out dataTable, email, out komunikat) == true)
    {
      if (dataTable.Rows.Count > 0)
      {
        EMAIL_ODBIORCARow row = (EMAIL_ODBIORCARow)dataTable.Rows[0];

        // The three optional columns are passed to the edit form as empty strings when they are
        // null.
        string imie = row.IsIMIENull() ? string.Empty : row.IMIE;
        string nazwisko = row.IsNAZWISKONull() ? string.Empty : row.NAZWISKO;
        string wyswietlJako = row.IsWYSWIETL_JAKONull() ? string.Empty : row.WYSWIETL_JAKO;
        string odbiorcaEmail = row.ADRES_EMAIL;


        RecipientEditForm UpdateEmaliZatwierdzenieForm = new RecipientEditForm(odbiorcaEmail, imie, nazwisko, wyswietlJako);
        try
        {
          if (UpdateEmaliZatwierdzenieForm.ShowDialog(this) == DialogResult.OK)
          {
            //Zaznaczenie dodanego emaila w formie
            SelectByEmail(UpdateEmaliZatwierdzenieForm.GetSavedEmail());
          }
          else
          {
            recipientList.Focus();
          }
        }
        finally
        {
          ((IDisposable)UpdateEmaliZatwierdzenieForm).Dispose();
        }
      }
    }
    else
    {
      MessageBoxHelper.Show(this, FormStartPosition.CenterParent, "Wyst¹pi³ b³¹d przy próbie modyfikacji odbiorcy email!",
        StringResources.GetString(563560716), MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    this.Cursor = Cursors.Default;
  }
  protected override void OnDeleteClick(object sender, System.EventArgs e)
  {
    base.OnDeleteClick(sender, e);

    ListView.SelectedListViewItemCollection slice = this.recipientList.SelectedItems;
    // MultiSelect is off in the base form, so the loop below handles at most one item.
    if (slice.Count > 0)
    {
      //Potwierdzenie Czy faktycznie chcemy usunac adres z listy 
      DialogResult result = MessageBoxHelper.Show(this, FormStartPosition.CenterParent, "Czy chcesz usun¹æ odbiorcê email?",
        StringResources.GetString(563560716), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

      if (result == DialogResult.Yes)
      {
        foreach (ListViewItem selectedItem in slice)
        {
          string email = selectedItem.SubItems[1].Text;
          string komunikat = null;

          int wynik;
          if (EmployeeDataAccess.DeleteRecipient(email, out wynik, out komunikat) == false)
          {
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, komunikat,
              "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
          }

          // wynik equal to 0 ends the loop with a message and skips the reload, leaving the list
          // as it was.
          if (wynik == 0)
          {
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, "Odbiorca email " + email + " u¿ywany jest w zadaniach! Nie mo¿na usun¹æ.",
            StringResources.GetString(563560716), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
          }
        }

        // After deletion the list is reloaded from the database and the first row, if any, is
        // selected.
        SelectFirstItem();
      }
      else
      {
        recipientList.Focus();
      }
    }
  }
  protected override void OnSelectedIndexChanged(object sender, System.EventArgs e)
  {
    base.OnSelectedIndexChanged(sender, e);

    // Edit and delete are enabled exactly when a row is selected; deselecting also clears the
    // details.
    bool enable = ((ListView)sender).SelectedItems.Count == 0 ? false : true;
    SetEditButtonsEnabled(enable);
    ShowDetails();
  }
  protected override void OnHelpClick(object sender, System.EventArgs e)
  {
    // An open help window is reused; a new one is made only when none exists or the old one has
    // been disposed.
    if (helpWindow == null || helpWindow.IsDisposed)
    {
      helpWindow = new PreviewForm(this.Text, UiResources.TextResource39(), new Size(400, 300), PreviewForm.PreviewMode.Instancja);
      helpWindow.Show(this);
    }
  }

  protected override bool FillRecipientList()
  {
    // Called by the base RefreshList after it has cleared the list, so the rows are added to an
    // empty list.
    return LoadFromDatabase();
  }

  private void FillFromTable()
  {
    foreach (EMAIL_ODBIORCARow row in recipients)
    {
      string zimie = row.IsIMIENull() ? string.Empty : row.IMIE;
      string nazwisko = row.IsNAZWISKONull() ? string.Empty : row.NAZWISKO;
      string wyswietlJako = row.IsWYSWIETL_JAKONull() ? string.Empty : row.WYSWIETL_JAKO;
      string adresEmail = row.ADRES_EMAIL;

      // When WYSWIETL_JAKO is empty, the display name is built from IMIE and NAZWISKO: IMIE "X"
      // with NAZWISKO "Y" gives "X Y", NAZWISKO "Y" alone gives "Y", and both empty leave the name
      // empty.
      if (string.IsNullOrEmpty(wyswietlJako))
      {
        if (!string.IsNullOrEmpty(zimie))
        {
          wyswietlJako = zimie;
        }
        if (!string.IsNullOrEmpty(nazwisko))
        {
          if (!string.IsNullOrEmpty(wyswietlJako))
          {
            wyswietlJako = wyswietlJako + " " + nazwisko;
          }
          else
          {
            wyswietlJako = nazwisko;
          }
        }
      }
      // The address goes in the second column, which FindIndexByEmail, OnEditClick, OnDeleteClick
      // and ShowDetails read as SubItems[1].
      ListViewItem listViewItem = new ListViewItem(wyswietlJako);
      listViewItem.SubItems.Add(adresEmail);
      recipientList.Items.Add(listViewItem);
    }
  }

  private bool LoadFromDatabase()
  {
    recipients = null;
    string komunikat = null;
    // recipients is replaced by the loaded table, so later ShowDetails lookups and GetRecipients
    // use database data; on failure an error is shown and the list, already cleared, stays empty.
    if (EmployeeDataAccess.LoadRecipients(out recipients, out komunikat) == true)
    {
      foreach (EMAIL_ODBIORCARow row in recipients)
      {
        string zimie = row.IsIMIENull() ? string.Empty : row.IMIE;
        string nazwisko = row.IsNAZWISKONull() ? string.Empty : row.NAZWISKO;
        string wyswietlJako = row.IsWYSWIETL_JAKONull() ? string.Empty : row.WYSWIETL_JAKO;
        string adresEmail = row.ADRES_EMAIL;

        // Same display-name fallback as in FillFromTable.
        if (string.IsNullOrEmpty(wyswietlJako))
        {
          if (!string.IsNullOrEmpty(zimie))
          {
            wyswietlJako = zimie;
          }
          if (!string.IsNullOrEmpty(nazwisko))
          {
            if (!string.IsNullOrEmpty(wyswietlJako))
            {
              wyswietlJako = wyswietlJako + " " + nazwisko;
            }
            else
            {
              wyswietlJako = nazwisko;
            }
          }
        }
        ListViewItem listViewItem = new ListViewItem(wyswietlJako);
        listViewItem.SubItems.Add(adresEmail);
        recipientList.Items.Add(listViewItem);
      }
      return true;
    }
    else
    {
      MessageBoxHelper.Show(this, FormStartPosition.CenterParent, "Wyst¹pi³ b³¹d przy próbie pobrania odbiorców email!",
        StringResources.GetString(563560716), MessageBoxButtons.OK, MessageBoxIcon.Error);
      return false;
    }
  }
  private void ShowDetails()
  {
    ListView.SelectedListViewItemCollection slice = this.recipientList.SelectedItems;
    // With no selection the details are cleared and nothing else happens.
    if (slice.Count == 0)
    {
      this.detailList.Items.Clear();
      return;
    }

    ListViewItem selectedItem = slice[0];
    string email = selectedItem.SubItems[1].Text;
    // The row is found by exact address match in recipients; only the first match is shown, and if
    // none matches the details list is left unchanged.
    foreach (EMAIL_ODBIORCARow row in recipients)
    {
      if (row.ADRES_EMAIL == email)
      {
        string imie = row.IsIMIENull() ? string.Empty : row.IMIE;
        string nazwisko = row.IsNAZWISKONull() ? string.Empty : row.NAZWISKO;
        string wyswietlJako = row.IsWYSWIETL_JAKONull() ? string.Empty : row.WYSWIETL_JAKO;
        string odbiorcaEmail = row.ADRES_EMAIL;

        if (string.IsNullOrEmpty(wyswietlJako))
        {
          if (!string.IsNullOrEmpty(imie))
          {
            wyswietlJako = imie;
          }
          if (!string.IsNullOrEmpty(nazwisko))
          {
            if (!string.IsNullOrEmpty(wyswietlJako))
            {
              wyswietlJako = wyswietlJako + " " + nazwisko;
            }
            else
            {
              wyswietlJako = nazwisko;
            }
          }
        }

        detailList.Items.Clear();

        // Each detail row starts with empty text for the hidden zero-width first column, and the
        // label and value go in the next two subitems; the displayed name uses the same fallback,
        // while IMIE and NAZWISKO appear as stored.
        ListViewItem listViewItem1 = new ListViewItem(string.Empty);
        listViewItem1.SubItems.Add("Imię");
        listViewItem1.SubItems.Add(imie);
        detailList.Items.Add(listViewItem1);

        ListViewItem listViewItem2 = new ListViewItem(string.Empty);
        listViewItem2.SubItems.Add("Nazwisko");
        listViewItem2.SubItems.Add(nazwisko);
        detailList.Items.Add(listViewItem2);

        ListViewItem listViewItem3 = new ListViewItem(string.Empty);
        listViewItem3.SubItems.Add("Wyœwietl jako");
        listViewItem3.SubItems.Add(wyswietlJako);
        detailList.Items.Add(listViewItem3);

        ListViewItem listViewItem4 = new ListViewItem(string.Empty);
        listViewItem4.SubItems.Add("Adres e-mail");
        listViewItem4.SubItems.Add(odbiorcaEmail);
        detailList.Items.Add(listViewItem4);

        break;
      }
    }
  }
}
