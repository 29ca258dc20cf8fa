/*
 * Hosts one schedule sheet as an MDI child window. SetDocument swaps the ScheduleControl shown in
 * a DocumentView, sizes the window to fit inside the MDI parent, and subscribes to the sheet's key
 * and change events. Key presses from the sheet, the view and the form itself are re-raised, with
 * the form as sender, to handlers registered through the Add/Remove methods. A HistoryController
 * stores snapshots, labels and modes, and only the public methods here change it. When the form is
 * first shown, it reads an encrypted XML config into SettingsHub and checks expiry and session
 * counts. If a check fails, dialogs must succeed or the application thread exits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Grafik;

/// <summary>
/// Okno edycji grafiku
/// </summary>
internal sealed class MainForm4 : Form
{
	/// <summary>
	/// Obsługa naciśnięcia klawisza w arkuszu
	/// </summary>
	private KeyEventHandler childKeyDown;

	/// <summary>
	/// Obsługa zwolnienia klawisza w arkuszu
	/// </summary>
	private KeyEventHandler childKeyUp;

	/// <summary>
	/// Wyświetlany miesiąc grafiku
	/// </summary>
	private ScheduleControl document;

	/// <summary>
	/// Historia zmian grafiku
	/// </summary>
	private HistoryController history;

	/// <summary>
	/// Holds designer components; Dispose releases them only when it is not null.
	/// </summary>
	private IContainer components;

	/// <summary>
	/// Widok arkusza grafiku
	/// </summary>
	private DocumentView documentView;

	/// <summary>
	/// Kontrolka wyświetlająca informację o trybie dyżuru
	/// </summary>
	private StatusLightControl statusLight;

	public MainForm4()
	{
		this.InitializeComponent();
		// The history starts empty; ResetPlaylist seeds it with the current sheet.
		this.history = new HistoryController();
	}

	/// <summary>
	/// Dodaje obsługę naciśnięcia klawisza
	/// </summary>
	public void AddChildKeyDown(KeyEventHandler handler)
	{
		// Lock-free add: it combines the handler into a snapshot and publishes it with
		// CompareExchange. If another thread replaced the field in between, the exchange returns
		// the newer value and the loop retries, so no concurrent registration is lost.
		KeyEventHandler current = this.childKeyDown;
		KeyEventHandler original;
		do
		{
			original = current;
			KeyEventHandler combined = (KeyEventHandler)Delegate.Combine(original, handler);
			current = System.Threading.Interlocked.CompareExchange(ref this.childKeyDown, combined, original);
		}
		while ((object)current != (object)original);
	}

	/// <summary>
	/// Usuwa obsługę naciśnięcia klawisza
	/// </summary>
	public void RemoveChildKeyDown(KeyEventHandler handler)
	{
		KeyEventHandler current = this.childKeyDown;
		KeyEventHandler original;
		do
		{
			original = current;
			// Delegate.Remove yields null when the last handler goes, which OnChildKeyDown treats
			// as having no subscribers.
			KeyEventHandler combined = (KeyEventHandler)Delegate.Remove(original, handler);
			current = System.Threading.Interlocked.CompareExchange(ref this.childKeyDown, combined, original);
		}
		while ((object)current != (object)original);
	}

	/// <summary>
	/// Dodaje obsługę zwolnienia klawisza
	/// </summary>
	public void AddChildKeyUp(KeyEventHandler handler)
	{
		KeyEventHandler current = this.childKeyUp;
		KeyEventHandler original;
		do
		{
			original = current;
			KeyEventHandler combined = (KeyEventHandler)Delegate.Combine(original, handler);
			current = System.Threading.Interlocked.CompareExchange(ref this.childKeyUp, combined, original);
		}
		while ((object)current != (object)original);
	}

	/// <summary>
	/// Usuwa obsługę zwolnienia klawisza
	/// </summary>
	public void RemoveChildKeyUp(KeyEventHandler handler)
	{
		KeyEventHandler current = this.childKeyUp;
		KeyEventHandler original;
		do
		{
			original = current;
			KeyEventHandler combined = (KeyEventHandler)Delegate.Remove(original, handler);
			current = System.Threading.Interlocked.CompareExchange(ref this.childKeyUp, combined, original);
		}
		while ((object)current != (object)original);
	}

	/// <summary>
	/// Zwraca wyświetlany miesiąc grafiku
	/// </summary>
	public ScheduleControl GetDocument()
	{
		return this.document;
	}

	/// <summary>
	/// Ustawia wyświetlany miesiąc grafiku
	/// </summary>
	public void SetDocument(ScheduleControl item)
	{
		if (this.document != null)
		{
			// The view is detached before the old sheet is disposed, so it never holds a disposed
			// control.
			this.documentView.SetContent(null);
			this.document.Dispose();
			this.document = null;
		}
		if (item != null)
		{
			this.document = item;
			// AdjustSize reads MdiParent and the new sheet's size, so the form must already be an
			// MDI child.
			this.AdjustSize();
			this.documentView.SetContent(this.document);
			this.document.AddKeyDown(new KeyEventHandler(this.OnChildKeyDown));
			this.document.AddKeyUp(new KeyEventHandler(this.OnChildKeyUp));
			this.document.AddChangeHandler(new ChangeHandler2(this.OnDocumentChanged));
			// Duty schedules get the duty colour on the status light, and every other kind gets
			// the work colour.
			if (this.document.GetScheduleKind() == Department.Duty)
			{
				this.statusLight.BackColor = global::Grafik.Properties.Settings.Default.DyzurColor;
				return;
			}
			this.statusLight.BackColor = global::Grafik.Properties.Settings.Default.WorkColor;
		}
	}

	/// <summary>
	/// Rozmiar arkusza zmienił się
	/// </summary>
	public void RefreshFormSize()
	{
		this.AdjustSize();
	}

	/// <summary>
	/// Przekazuje zdarzenie myszy do arkusza
	/// </summary>
	public void ForwardMouseEvent(MouseEventArgs e)
	{
		this.documentView.HandleMouseMove(e);
	}

	/// <summary>
	/// Przesuwa kursor w arkuszu po naciśnięciu klawisza nawigacji
	/// </summary>
	public void HandleNavigationKey(object sender, KeyEventArgs e)
	{
		// It reads the live modifier state rather than e.Modifiers. The exact comparison means
		// Ctrl+Shift+Home falls through to the plain Home branch.
		Keys modifiers = Control.ModifierKeys;
		switch (e.KeyCode)
		{
			case Keys.Home:
				if (modifiers == Keys.Control)
				{
					this.documentView.MoveToFirstCell();
					return;
				}
				this.documentView.MoveToRowStart();
				return;
			case Keys.End:
				if (modifiers == Keys.Control)
				{
					this.documentView.MoveToLastCell();
					return;
				}
				this.documentView.MoveToRowEnd();
				return;
			case Keys.Right:
				this.documentView.MoveRight();
				return;
			case Keys.Down:
				this.documentView.MoveDown();
				return;
			case Keys.Left:
				this.documentView.MoveLeft();
				return;
			case Keys.Up:
				this.documentView.MoveUp();
				return;
			default:
				return;
		}
	}

	/// <summary>
	/// Sprawdza rozmiar okna
	/// </summary>
	public void UpdateLayout()
	{
		this.CheckSize();
	}

	/// <summary>
	/// Czyści historię zmian; zaczyna ją obecny stan grafiku
	/// </summary>
	public void ResetPlaylist()
	{
		this.history.Clear();
		// After clearing, the current sheet becomes the first snapshot, so there is a baseline
		// state.
		this.AddCurrentDocument();
	}

	/// <summary>
	/// Dodaje opis do historii zmian
	/// </summary>
	public void AddEntryText(string label)
	{
		this.history.AddLabel(label);
	}

	/// <summary>
	/// Dodaje tryb pracy do historii zmian
	/// </summary>
	public void AddEntry(ActivityMode mode)
	{
		this.history.AddMode(mode);
	}

	/// <summary>
	/// Zapisuje obecny stan grafiku w historii
	/// </summary>
	public void AddCurrentDocument()
	{
		// If no sheet has been set yet, the wrapper receives null.
		this.history.Push(new ProfileWrapper(this.document));
	}

	/// <summary>
	/// Pobiera ostatni wpis z historii
	/// </summary>
	public ProfileWrapper GetCurrentEntry()
	{
		return this.history.Pop();
	}

	/// <summary>
	/// Cofa ostatnią zmianę
	/// </summary>
	public void SelectNext()
	{
		// Despite its name, this undoes; SelectPrevious redoes, and HasNext and HasPrevious report
		// CanUndo and CanRedo.
		this.history.Undo();
	}

	/// <summary>
	/// Ponawia cofniętą zmianę
	/// </summary>
	public void SelectPrevious()
	{
		this.history.Redo();
	}

	/// <summary>
	/// Możliwość cofnięcia
	/// </summary>
	public bool HasNext()
	{
		return this.history.CanUndo();
	}

	/// <summary>
	/// Możliwość ponowienia
	/// </summary>
	public bool HasPrevious()
	{
		return this.history.CanRedo();
	}

	/// <summary>
	/// Formularz został załadowany
	/// </summary>
	private void OnFormLoad(object sender, EventArgs e)
	{
		this.BackColor = global::Grafik.Properties.Settings.Default.WorkColor;
		this.documentView.BackColor = global::Grafik.Properties.Settings.Default.WorkColor;
		this.Icon = UiResources.IconResource03();
		// A sheet must be set before Load, or this call fails on null.
		this.document.Focus();
	}

	/// <summary>
	/// Klawisz został naciśnięty
	/// </summary>
	private void OnChildKeyDown(object sender, KeyEventArgs e)
	{
		if (this.childKeyDown != null)
		{
			// The original sender is replaced by the form, so subscribers cannot tell whether the
			// key came from the sheet, the view or the form.
			this.childKeyDown(this, e);
		}
	}

	/// <summary>
	/// Klawisz został zwolniony
	/// </summary>
	private void OnChildKeyUp(object sender, KeyEventArgs e)
	{
		if (this.childKeyUp != null)
		{
			this.childKeyUp(this, e);
		}
	}

	/// <summary>
	/// Formularz został zamknięty
	/// </summary>
	private void OnFormClosed(object sender, FormClosedEventArgs e)
	{
		base.Dispose();
	}

	/// <summary>
	/// Grafik został zmieniony
	/// </summary>
	private void OnDocumentChanged(object sender, ChangeArgs e)
	{
		// Change kinds other than these three are ignored.
		switch (e.GetKind())
		{
			case ChangeKind.TitleChanged:
				// The title comes from the sender's ToString, which is the sheet that raised the
				// change.
				this.Text = sender.ToString();
				return;
			case ChangeKind.DutyStarted:
				this.statusLight.Visible = true;
				this.statusLight.StartWork();
				return;
			case ChangeKind.DutyEnded:
				this.statusLight.Visible = false;
				this.statusLight.StopWork();
				return;
		}
	}

	/// <summary>
	/// Formularz został wyświetlony
	/// </summary>
	private void OnFormShown(object sender, EventArgs e)
	{
		this.VerifyStartup();
	}

	/// <summary>
	/// Zmień rozmiar okna, jeżeli pasuje cały arkusz
	/// </summary>
	private void AdjustSize()
	{
		// The window may occupy at most the parent's client area, so the sheet may use that area
		// minus this form's borders. Example: with a parent of 1000x700 and borders of 16x39, the
		// limits are 984x661. A sheet of 600x800 gives Width 616 and Height 700.
		int parentWidth = this.MdiParent.ClientSize.Width;
		int parentHeight = this.MdiParent.ClientSize.Height;
		int borderWidth = this.Size.Width - this.ClientSize.Width;
		int borderHeight = this.Size.Height - this.ClientSize.Height;
		int maxWidth = parentWidth - borderWidth;
		int maxHeight = parentHeight - borderHeight;
		this.Width = ((this.document.Width > maxWidth) ? (maxWidth + borderWidth) : (this.document.Width + borderWidth));
		this.Height = ((this.document.Height > maxHeight) ? (maxHeight + borderHeight) : (this.document.Height + borderHeight));
		// This is true when the height was capped, and also when the sheet's height exactly equals
		// the limit. In the example, Height 700 drops by two menu heights, and the width grows by
		// the vertical scrollbar (616+17=633) only when the result stays narrower than the parent.
		if (this.Height == maxHeight + borderHeight)
		{
			this.Height -= 2 * SystemInformation.MenuHeight;
			if (this.Width + this.documentView.GetVerticalScrollBarWidth() < parentWidth)
			{
				this.Width += this.documentView.GetVerticalScrollBarWidth();
			}
		}
	}

	/// <summary>
	/// Sprawdź rozmiar okna
	/// </summary>
	private void CheckSize()
	{
		// Any mismatch between the sheet and the client size, larger or smaller in either
		// dimension, triggers a resize.
		if (this.document.Width > this.ClientSize.Width || this.document.Width < this.ClientSize.Width || this.document.Height > this.ClientSize.Height || this.document.Height < this.ClientSize.Height)
		{
			this.AdjustSize();
		}
	}

	/// <summary>
	/// Sprawdza licencję i sesje, w razie potrzeby wymaga logowania
	/// </summary>
	private void VerifyStartup()
	{
		// Short-circuit: when expiry fails, sessions are not checked. Either failure leads to
		// login, and a failed login ends the UI thread.
		if (!this.CheckExpiry() || !this.CheckSessions())
		{
			if (!this.LogIn())
			{
				Application.ExitThread();
			}
		}
	}

	/// <summary>
	/// Sprawdza, czy licencja nie wygasła
	/// </summary>
	private bool CheckExpiry()
	{
		// The config is loaded into SettingsHub first, because DaysUntilExpiry reads from it. A
		// missing or unreadable file leaves the earlier settings in place.
		this.LoadConfig();
		if (SettingsHub.DaysUntilExpiry() < 0)
		{
			MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563423086), StringResources.GetString(563519375), MessageBoxButtons.OK, MessageBoxIcon.Error);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Sprawdza, czy poprzednie sesje zostały poprawnie zakończone
	/// </summary>
	private bool CheckSessions()
	{
		this.LoadConfig();
		// Session counting applies only when one of these two stored flags is set.
		if (SettingsStore.GetNotify() || SettingsStore.GetCompact())
		{
			TrialInfo trialInfo = new TrialInfo();
			int sessionCount = trialInfo.GetSessionCount();
			// A single session never fails. Example: with a retry count of 3, a count of 4 fails
			// and a count of 3 passes.
			if (sessionCount > 1 && sessionCount > SettingsHub.GetRetryCount())
			{
				MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563414171), StringResources.GetString(563519375), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			return true;
		}
		return true;
	}

	/// <summary>
	/// Wybór serwera i logowanie
	/// </summary>
	private bool LogIn()
	{
		using (PrintPreviewForm serverForm = new PrintPreviewForm(false))
		{
			// Anything other than OK in the first dialog ends the login with an error message.
			if (serverForm.ShowDialog(this) != DialogResult.OK)
			{
				MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563414432), StringResources.GetString(563422664), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}
		using (LicenseEntryForm loginForm = new LicenseEntryForm())
		{
			DialogResult result = DialogResult.Retry;
			// The login dialog is shown again for as long as it returns Retry, and a message
			// follows every attempt. Only OK makes LogIn return true.
			while (result == DialogResult.Retry)
			{
				result = loginForm.ShowDialog(this);
				if (result == DialogResult.OK)
				{
					MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563422209), StringResources.GetString(563422664), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else if (result == DialogResult.Retry)
				{
					MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563422614), StringResources.GetString(563422664), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				else
				{
					MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563422959), StringResources.GetString(563422664), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			return result == DialogResult.OK;
		}
	}

	/// <summary>
	/// Wczytuje konfigurację z pliku
	/// </summary>
	private void LoadConfig()
	{
		XmlDocument configDocument = this.LoadConfigDocument();
		if (configDocument == null)
		{
			return;
		}
		XmlNodeList sections = configDocument.GetElementsByTagName(StringResources.GetString(563414695));
		ConfigData config = default(ConfigData);
		foreach (XmlNode section in sections)
		{
			foreach (XmlNode node in section.ChildNodes)
			{
				string name = node.Name;
				if (name != null)
				{
					// The name-to-index table is built once and kept in the static cache for later
					// loads.
					if (LookupCache.ConfigKeys == null)
					{
						LookupCache.ConfigKeys = new Dictionary<string, int>(8)
						{
							{ StringResources.GetString(563414697), 0 },
							{ StringResources.GetString(563414642), 1 },
							{ StringResources.GetString(563414630), 2 },
							{ StringResources.GetString(563414633), 3 },
							{ StringResources.GetString(563414621), 4 },
							{ StringResources.GetString(563414582), 5 },
							{ StringResources.GetString(563414564), 6 },
							{ StringResources.GetString(563414555), 7 }
						};
					}
					int index;
					// Unknown element names are skipped. A repeated name overwrites the earlier
					// value.
					if (LookupCache.ConfigKeys.TryGetValue(name, out index))
					{
						switch (index)
						{
							case 0:
								try
								{
									// Each field is set in its own try block, so a value that
									// fails to convert leaves only that field at its default and
									// the other fields are still read.
									config.License = node.InnerText;
								}
								catch
								{
								}
								break;
							case 1:
								try
								{
									config.ProductKey = node.InnerText;
								}
								catch
								{
								}
								break;
							case 2:
								try
								{
									config.AddOn = node.InnerText;
								}
								catch
								{
								}
								break;
							case 3:
								try
								{
									config.Server = node.InnerText;
								}
								catch
								{
								}
								break;
							case 4:
								try
								{
									// The text is parsed as a tick count; non-numeric or
									// out-of-range values are swallowed by the catch.
									long ticks = Convert.ToInt64(node.InnerText);
									config.PaymentDate = new DateTime(ticks);
								}
								catch
								{
								}
								break;
							case 5:
								try
								{
									config.LastUpdate = node.InnerText;
								}
								catch
								{
								}
								break;
							case 6:
								try
								{
									config.FirstServer = Convert.ToBoolean(node.InnerText);
								}
								catch
								{
								}
								break;
							case 7:
								try
								{
									config.SecondServer = Convert.ToInt32(node.InnerText);
								}
								catch
								{
								}
								break;
						}
					}
				}
			}
			// Only the first matching section is applied before returning. When no section
			// matches, LoadSettings is never called.
			SettingsHub.LoadSettings(config);
			return;
		}
	}

	/// <summary>
	/// Pobierz dokument konfiguracji
	/// </summary>
	private XmlDocument LoadConfigDocument()
	{
		// The file is looked up next to the application's base directory, not the working
		// directory.
		string path = AppDomain.CurrentDomain.BaseDirectory + StringResources.GetString(563421863);
		FileInfo file = new FileInfo(path);
		if (!file.Exists)
		{
			return null;
		}
		XmlDocument xmlDocument = new XmlDocument();
		try
		{
			// Any failure in reading, decrypting or parsing makes the whole config count as
			// absent.
			xmlDocument.LoadXml(this.ReadEncryptedFile(path));
		}
		catch
		{
			return null;
		}
		// A document whose root element has the wrong name is rejected.
		if (xmlDocument.DocumentElement.Name != StringResources.GetString(563414538))
		{
			return null;
		}
		return xmlDocument;
	}

	/// <summary>
	/// Wczytaj plik i odkoduj go
	/// </summary>
	private string ReadEncryptedFile(string path)
	{
		using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
		{
			using (BinaryReader reader = new BinaryReader(stream))
			{
				// The whole file is read in one pass. A length above int.MaxValue throws here, and
				// the caller's catch turns that into a missing config.
				int length = Convert.ToInt32(reader.BaseStream.Length);
				byte[] bytes = reader.ReadBytes(length);
				stream.Flush();
				// The file bytes are decoded as UTF-8 text, and that text is what gets decrypted.
				string text = Encoding.UTF8.GetString(bytes);
				return RijndaelHelper.Decrypt(text);
			}
		}
	}

	/// <summary>
	/// Releases designer components on explicit disposal, then lets the base form release its
	/// controls.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// The status light is added before the docked view, which puts it in front in the z-order, so
	/// it stays visible at the top right over the view. Key events from both the view and the form
	/// are routed into the same forwarding handlers.
	/// </summary>
	private void InitializeComponent()
	{
		this.documentView = new DocumentView();
		this.statusLight = new StatusLightControl();
		this.SuspendLayout();
		this.documentView.BackColor = SystemColors.Control;
		this.documentView.Dock = DockStyle.Fill;
		this.documentView.SetContent(null);
		this.documentView.Location = new Point(0, 0);
		this.documentView.Margin = new Padding(0);
		this.documentView.Name = StringResources.GetString(563415037);
		this.documentView.Size = new Size(525, 212);
		this.documentView.TabIndex = 0;
		this.documentView.KeyDown += new KeyEventHandler(this.OnChildKeyDown);
		this.documentView.KeyUp += new KeyEventHandler(this.OnChildKeyUp);
		this.statusLight.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.statusLight.BackColor = Color.Transparent;
		this.statusLight.Enabled = false;
		this.statusLight.SetInterval(100);
		this.statusLight.Location = new Point(480, 4);
		this.statusLight.Margin = new Padding(4);
		this.statusLight.Name = StringResources.GetString(563415017);
		this.statusLight.Size = new Size(14, 12);
		this.statusLight.TabIndex = 1;
		this.statusLight.TabStop = false;
		this.AutoScaleDimensions = new SizeF(8f, 16f);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.BackColor = SystemColors.Window;
		this.ClientSize = new Size(525, 212);
		this.Controls.Add(this.statusLight);
		this.Controls.Add(this.documentView);
		this.Margin = new Padding(4);
		this.MinimumSize = new Size(527, 200);
		this.Name = StringResources.GetString(563414976);
		this.Text = StringResources.GetString(563414976);
		this.FormClosed += new FormClosedEventHandler(this.OnFormClosed);
		this.Load += new EventHandler(this.OnFormLoad);
		this.Shown += new EventHandler(this.OnFormShown);
		this.KeyDown += new KeyEventHandler(this.OnChildKeyDown);
		this.KeyUp += new KeyEventHandler(this.OnChildKeyUp);
		this.ResumeLayout(false);
	}
}
