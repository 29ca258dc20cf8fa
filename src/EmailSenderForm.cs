/*
 * Lets the user browse, add, edit and delete e-mail sender accounts held in a DSGrafik sender
 * table. Each account is listed by display name and address, and the selected one's settings
 * appear in a detail list. On load the list is filled from the table handed to the constructor.
 * FillRecipientList instead reloads the table from the database through EmployeeDataAccess and
 * replaces the cached one. The address in each item's second column is the key for looking up,
 * editing and deleting a sender, and ShowDetails finds details only for addresses present in the
 * cached table.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using System.Web.Security;
using Grafik;
using Grafik.DSGrafikTableAdapters;

internal sealed class EmailSenderForm : RecipientListForm
	{
		#region Pola prywatne

		/// <summary>
		/// Cached sender rows, set from the constructor argument and replaced each time LoadSenders
		/// runs. GetSenders returns this same reference, and ShowDetails searches it.
		/// </summary>
		private DSGrafik.SenderTable senders;

		#endregion

		public EmailSenderForm(DSGrafik.SenderTable email_nadawcaList)
		{
			// A null argument becomes an empty table, so FillList and ShowDetails can iterate
			// without a null check and the form starts with an empty list.
			senders = (email_nadawcaList ?? new DSGrafik.SenderTable());
		}

		public DSGrafik.SenderTable GetSenders()
		{
			return senders;
		}

		#region Metody chronione

		protected override void OnFormLoad(object sender, EventArgs e)
		{
			base.OnFormLoad(sender, e);
			this.Text = StringResources.esp(563555489);
			headerLabel.Text = StringResources.esp(563555483);
			toolTip.SetToolTip(addButton, StringResources.esp(563555380));
			toolTip.SetToolTip(editButton, StringResources.esp(563555354));
			toolTip.SetToolTip(deleteButton, StringResources.esp(563555808));
			// Fills the list from the table passed to the constructor rather than querying the
			// database.
			FillList();
		}

		protected override void OnAddClick(object sender, EventArgs e)
		{
			base.OnAddClick(sender, e);
			// The add dialog is disposed when the block ends, after its result name has been read.
			using (ReportDialog dodajEmailNadawce = new ReportDialog())
			{
				if (dodajEmailNadawce.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
				{
					// On OK the dialog's result name is passed to SelectByEmail, so that result is
					// expected to be the sender's address. A cancel just returns focus to the
					// list.
					SelectByEmail(dodajEmailNadawce.GetResultName());
				}
				else
				{
					recipientList.Focus();
				}
			}
		}

		protected override void OnEditClick(object sender, EventArgs e)
		{
			base.OnEditClick(sender, e);
			Cursor = Cursors.WaitCursor;
			ListView.SelectedListViewItemCollection poleZaznaczoneKolekcjaElementow = recipientList.SelectedItems;
			// Only the first selected item is edited, even when several are selected.
			ListViewItem poleZaznaczony = poleZaznaczoneKolekcjaElementow[0];

			// SubItems[0] is the item's own text (the display name), so index 1 holds the address
			// added by FillList or LoadSenders.
			string adresEMail = poleZaznaczony.SubItems[1].Text;

			DSGrafik.SenderTable daneEMail_NadawcaGridaZBazyDanych = null;
			string komunikat = null;
			// The sender is re-read from the database by address rather than taken from the cached
			// table, so the dialog gets the currently stored values. A failed query shows an
			// error. A successful query that returns no rows does nothing.
			if (EmployeeDataAccess.LoadSenderByEmail(out daneEMail_NadawcaGridaZBazyDanych, adresEMail, out komunikat))
			{
				if (daneEMail_NadawcaGridaZBazyDanych.Rows.Count > 0)
				{
					DSGrafik.EMAIL_NADAWCARow daneOsoby = (DSGrafik.EMAIL_NADAWCARow)daneEMail_NadawcaGridaZBazyDanych.Rows[0];
					string imie = (daneOsoby.IsIMIENull() ? string.Empty : daneOsoby.IMIE);
					string nazwisko = (daneOsoby.IsNAZWISKONull() ? string.Empty : daneOsoby.NAZWISKO);
					string imieNazwisko = (daneOsoby.IsWYSWIETL_JAKONull() ? string.Empty : daneOsoby.WYSWIETL_JAKO);
					string eMail = daneOsoby.ADRES_EMAIL;
					string serwerSMTP = daneOsoby.SERWER_SMTP;
					string login = daneOsoby.LOGIN;
					string haslo = daneOsoby.HASLO;
					// Null columns become empty strings, and a null port becomes -1 for the
					// dialog.
					int port = (daneOsoby.IsPORTNull() ? -1 : daneOsoby.PORT);
					string sslType = (daneOsoby.IsSSL_TYPENull() ? string.Empty : daneOsoby.SSL_TYPE);
					using (RecordEditDialog zmienEmailNadawca = new RecordEditDialog(eMail, imie, nazwisko, imieNazwisko, serwerSMTP, login, haslo, port, sslType))
					{
						if (zmienEmailNadawca.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
						{
							SelectByEmail(zmienEmailNadawca.GetResultName());
						}
						else
						{
							recipientList.Focus();
						}
						recipientList.Focus();
					}
				}
			}
			else
			{
				MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.esp(563555790), StringResources.esp(563560716), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			// Restored on every normal exit: after the dialog, after an error, or when no row was
			// found.
			Cursor = Cursors.Default;
		}

		protected override void OnDeleteClick(object sender, EventArgs e)
		{
			base.OnDeleteClick(sender, e);
			ListView.SelectedListViewItemCollection poleZaznaczoneKolekcjaElementow = recipientList.SelectedItems;
			// With nothing selected the click does nothing, not even a prompt.
			if (poleZaznaczoneKolekcjaElementow.Count > 0)
			{
				if (MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.esp(563555693), StringResources.esp(563560716), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
				{
					// After a single confirmation, each selected sender is deleted separately by
					// its address.
					foreach (ListViewItem poleZaznaczone in poleZaznaczoneKolekcjaElementow)
					{
						string adresEMail = poleZaznaczone.SubItems[1].Text;
						int iloscUsunietychWierszy;
						string komunikat = null;
						if (!EmployeeDataAccess.DeleteSender(adresEMail, out iloscUsunietychWierszy, out komunikat))
						{
							// Shows the message that DeleteSender returned for this address.
							MessageBoxHelper.Show(this, FormStartPosition.CenterParent, komunikat, StringResources.esp(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
						// When no row matched the address, an error naming it is shown and the
						// method returns at once. Later selected items are not processed, and
						// SelectFirstItem is skipped.
						if (iloscUsunietychWierszy == 0)
						{
							MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.esp(563556048) + adresEMail + StringResources.esp(563553152), StringResources.esp(563560716), MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
					}
					// Reached only if every selected address deleted at least one row.
					SelectFirstItem();
				}
				else
				{
					recipientList.Focus();
				}
			}
		}

		protected override void OnSelectedIndexChanged(object sender, EventArgs e)
		{
			base.OnSelectedIndexChanged(sender, e);
			// True when one or more items are selected, false when none are.
			bool uaktywnijPrzyciski = (((ListView)(sender)).SelectedItems.Count == 0 ? false : true);
			SetEditButtonsEnabled(uaktywnijPrzyciski);
			// The detail panel follows every selection change, and an empty selection clears it.
			ShowDetails();
		}

		protected override void OnHelpClick(object sender, EventArgs e)
		{
			// A single help window is reused. A new one is created only when none exists or the
			// previous one has been disposed; while it is still open, the click does nothing.
			if (helpWindow == null || helpWindow.IsDisposed)
			{
				helpWindow = new PreviewForm(Text, UiResources.TextResource38(), new Size(400, 300), PreviewForm.PreviewMode.ChronTylkoPionowo);
				helpWindow.Show(this);
			}
		}

		protected override bool FillRecipientList()
		{
			// Refilling queries the database, unlike the initial fill in OnFormLoad.
			return LoadSenders();
		}

		#endregion

		#region Metody prywatne

		/// <summary>
		/// Adds one item per cached row. The item text is WYSWIETL_JAKO when set; otherwise it is
		/// the first and last name joined by the separator resource, or whichever one is non-empty.
		/// For example, first "F" and last "L" give "F" + separator + "L", only "L" gives "L", and
		/// all three empty give an empty text.
		/// </summary>
		private void FillList()
		{
			foreach (DSGrafik.EMAIL_NADAWCARow email_Nadawca in senders)
			{
				string imie = (email_Nadawca.IsIMIENull() ? string.Empty : email_Nadawca.IMIE);
				string nazwisko = (email_Nadawca.IsNAZWISKONull() ? string.Empty : email_Nadawca.NAZWISKO);
				string imieNazwisko = (email_Nadawca.IsWYSWIETL_JAKONull() ? string.Empty : email_Nadawca.WYSWIETL_JAKO);
				string adresEMail = email_Nadawca.ADRES_EMAIL;
				if (string.IsNullOrEmpty(imieNazwisko))
				{
					if (!string.IsNullOrEmpty(imie))
					{
						imieNazwisko = imie;
					}
					if (!string.IsNullOrEmpty(nazwisko))
					{
						if (!string.IsNullOrEmpty(imieNazwisko))
						{
							imieNazwisko = imieNazwisko + StringResources.esp(563569888) + nazwisko;
						}
						else
						{
							imieNazwisko = nazwisko;
						}
					}
				}
				ListViewItem pozycjaList = new ListViewItem(imieNazwisko);
				pozycjaList.SubItems.Add(adresEMail);
				recipientList.Items.Add(pozycjaList);
			}
		}

		private bool LoadSenders()
		{
			// The cached table becomes whatever LoadSenders returns through its out parameter,
			// whether or not the query succeeds.
			senders = null;
			string komunikat = null;
			if (EmployeeDataAccess.LoadSenders(out senders, out komunikat))
			{
				// Uses the same display-name rules as FillList. Items are appended to whatever the
				// list already holds.
				foreach (DSGrafik.EMAIL_NADAWCARow email_Nadawca in senders)
				{
					string imie = (email_Nadawca.IsIMIENull() ? string.Empty : email_Nadawca.IMIE);
					string nazwisko = (email_Nadawca.IsNAZWISKONull() ? string.Empty : email_Nadawca.NAZWISKO);
					string imieNazwisko = (email_Nadawca.IsWYSWIETL_JAKONull() ? string.Empty : email_Nadawca.WYSWIETL_JAKO);
					string adresEMail = email_Nadawca.ADRES_EMAIL;
					if (string.IsNullOrEmpty(imieNazwisko))
					{
						if (!string.IsNullOrEmpty(imie))
						{
							imieNazwisko = imie;
						}
						if (!string.IsNullOrEmpty(nazwisko))
						{
							if (!string.IsNullOrEmpty(imieNazwisko))
							{
								imieNazwisko = imieNazwisko + StringResources.esp(563569888) + nazwisko;
							}
							else
							{
								imieNazwisko = nazwisko;
							}
						}
					}
					ListViewItem pozycjaList = new ListViewItem(imieNazwisko);
					pozycjaList.SubItems.Add(adresEMail);
					recipientList.Items.Add(pozycjaList);
				}
				return true;
			}
			else
			{
				// On failure an error box is shown and false is returned, which lets
				// FillRecipientList report the failed fill.
				MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.esp(563556027), StringResources.esp(563560716), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return false;
		}

		private void ShowDetails()
		{
			ListView.SelectedListViewItemCollection poleZaznaczoneKolekcjaElementow = recipientList.SelectedItems;
			// Jeśli pole nie zaznaczone.
			if (poleZaznaczoneKolekcjaElementow.Count == 0)
			{
				detailList.Items.Clear();
				return;
			}

			// Jeśli pole zaznaczone.
			ListViewItem poleZaznaczone = poleZaznaczoneKolekcjaElementow[0];
			string adresEMail = poleZaznaczone.SubItems[1].Text;
			// Linear scan of the cached table with an exact, case-sensitive match on the address.
			// If no row matches, the detail list keeps its previous contents.
			foreach (DSGrafik.EMAIL_NADAWCARow email_Nadawca in senders)
			{
				if (email_Nadawca.ADRES_EMAIL == adresEMail)
				{
					string imie = (email_Nadawca.IsIMIENull() ? string.Empty : email_Nadawca.IMIE);
					string nazwisko = (email_Nadawca.IsNAZWISKONull() ? string.Empty : email_Nadawca.NAZWISKO);
					string imieNazwisko = (email_Nadawca.IsWYSWIETL_JAKONull() ? string.Empty : email_Nadawca.WYSWIETL_JAKO);
					string eMail = email_Nadawca.ADRES_EMAIL;
					string serwerSMTP = email_Nadawca.SERWER_SMTP;
					string login = email_Nadawca.LOGIN;
					string haslo = email_Nadawca.HASLO;
					int port = (email_Nadawca.IsPORTNull() ? -1 : email_Nadawca.PORT);
					string sslType = (email_Nadawca.IsSSL_TYPENull() ? string.Empty : email_Nadawca.SSL_TYPE);

					if (string.IsNullOrEmpty(imieNazwisko))
					{
						if (!string.IsNullOrEmpty(imie))
						{
							imieNazwisko = imie;
						}
						if (!string.IsNullOrEmpty(nazwisko))
						{
							if (!string.IsNullOrEmpty(imieNazwisko))
							{
								imieNazwisko = imieNazwisko + StringResources.esp(563569888) + nazwisko;
							}
							else
							{
								imieNazwisko = nazwisko;
							}
						}
					}

					// Cleared only once a match is found, then refilled with eight label/value
					// rows in a fixed order.
					detailList.Items.Clear();

					ListViewItem pozycja = new ListViewItem(string.Empty); // 1. Parametr musi istnieć.
					// In each row the first column stays empty, the label goes in the second
					// column and the value in the third.
					pozycja.SubItems.Add(StringResources.esp(563553032));
					pozycja.SubItems.Add(imie);
					detailList.Items.Add(pozycja);

					pozycja = new ListViewItem(string.Empty); // 1. Parametr musi istnieć.
					pozycja.SubItems.Add(StringResources.esp(563555559));
					pozycja.SubItems.Add(nazwisko);
					detailList.Items.Add(pozycja);

					pozycja = new ListViewItem(string.Empty); // 1. Parametr musi istnieć.
					pozycja.SubItems.Add(StringResources.esp(563555543));
					// Shows the derived display name computed above, not only the raw
					// WYSWIETL_JAKO column.
					pozycja.SubItems.Add(imieNazwisko);
					detailList.Items.Add(pozycja);

					pozycja = new ListViewItem(string.Empty); // 1. Parametr musi istnieć.
					pozycja.SubItems.Add(StringResources.esp(563555508));
					pozycja.SubItems.Add(eMail);
					detailList.Items.Add(pozycja);

					pozycja = new ListViewItem(string.Empty); // 1. Parametr musi istnieć.
					pozycja.SubItems.Add(StringResources.esp(563555926));
					pozycja.SubItems.Add(serwerSMTP);
					detailList.Items.Add(pozycja);

					pozycja = new ListViewItem(string.Empty); // 1. Parametr musi istnieć.
					pozycja.SubItems.Add(StringResources.esp(563555916));
					// The port value is added only when positive. A null port (-1) or 0 leaves the
					// row with a label and no value.
					if (port > 0)
					{
						pozycja.SubItems.Add(port.ToString());
					}
					detailList.Items.Add(pozycja);

					pozycja = new ListViewItem(string.Empty); // 1. Parametr musi istnieć.
					pozycja.SubItems.Add(StringResources.esp(563555888));
					pozycja.SubItems.Add(sslType);
					detailList.Items.Add(pozycja);

					pozycja = new ListViewItem(string.Empty); // 1. Parametr musi istnieć.
					pozycja.SubItems.Add(StringResources.esp(563555873));
					pozycja.SubItems.Add(login);
					detailList.Items.Add(pozycja);
					// Stops at the first matching address.
					return;
				}
			}
		}
		#endregion
	}
