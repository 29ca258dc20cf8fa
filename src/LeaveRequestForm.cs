/*
 * Runs a three-step wizard dialog. Step 1 shows a settings panel that yields a Calendar period.
 * Step 2 shows an EmployeeStep for that period, and its Next checks, through EmployeeDataAccess
 * and the requests list, that no schedule with the same name, year and month exists; it then
 * builds a ScheduleControl from the step's selection, hosts it in a ScrollHost, appends it to
 * requests and moves to step 3. The step field drives OnNextClick, OnBackClick, OnHelpClick,
 * PlaceStep and HandleKey, so it must be set before the layout or key routing that depends on it.
 * Events from the child panels are forwarded to subscribers registered through the
 * compare-and-swap Subscribe/Unsubscribe pairs. In step 3 a cell selection opens a
 * LeaveRequestForm2, key-up events from every source pass through HandleKey, and Next generates
 * the schedule from all requests and sets DialogResult to OK.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Grafik;

// Kreator aktualizacji grafiku
internal sealed class LeaveRequestForm : Form, DataSourceBase
{
	/// <summary>
	/// Multicast delegates for the forwarded events; they are changed only through the
	/// compare-and-swap loops in the events region, and a null field means no subscriber.
	/// </summary>
	private ChangedHandler notifyHandler;
	private WorkTemplateForm.TemplateChangedHandler selectionHandler;
	private DataChangedHandler dataAddedHandler;
	private DataChangedHandler closingHandler;
	private ErrorHandler errorHandler;

	/// <summary>
	/// Period read from the settings panel when leaving step 1; ScheduleExists and the duplicate
	/// message use its month start.
	/// </summary>
	private Calendar calendar;
	private string scheduleName;
	/// <summary>
	/// Values taken from the employee step at step 2 Next and passed to CreateCalendarItem.
	/// </summary>
	private string[] selectedCodes;
	private CalendarData calendarData;
	/// <summary>
	/// Sheet built at step 2 Next; OnBackClick does not clear it, so OnCancelClick still acts on it
	/// after going back.
	/// </summary>
	private ScheduleControl currentRequest;
	/// <summary>
	/// Schedules passed in, plus the sheet under construction as the last entry while in step 3;
	/// OnBackClick removes that entry with RemoveAt(Count - 1), so it must stay last.
	/// </summary>
	private ArrayList requests;
	private ScheduleSettingsPanel settingsPanel;
	private EmployeeStep employeeStep;
	private ScrollHost scrollHost;
	private PreviewForm helpForm;
	/// <summary>
	/// Form size taken right after InitializeComponent; PlaceStep applies its width to the controls
	/// of steps 1 and 2.
	/// </summary>
	private Size initialSize;
	/// <summary>
	/// Current wizard step, 1 to 3.
	/// </summary>
	private int step;
	/// <summary>
	/// Designer text of Next, restored when going back from step 3, which replaces it.
	/// </summary>
	private string nextButtonText;
	/// <summary>
	/// Client height from the top of the help button down, measured on load, so each placed step
	/// leaves room for the button row.
	/// </summary>
	private int bottomMargin;
	private WaitDialog waitDialog;
	/// <summary>
	/// Open leave form or null; its FormClosed handler clears it, and HandleKey checks it before
	/// most commands.
	/// </summary>
	private LeaveRequestForm2 leaveForm;
	private Department department;

	private System.ComponentModel.IContainer components;
	private Panel logoPanel;
	private Button backButton;
	private Button nextButton;
	private Button cancelButton;
	private Button helpButton;

	/// <summary>
	/// The ArrayList constructor copies the given schedules, so later adds and removes leave the
	/// caller's array untouched. The settings panel is created here, placed on load, and has its
	/// change notifications forwarded through OnNotify.
	/// </summary>
	public LeaveRequestForm(ScheduleControl[] schedules, Department department)
	{
		InitializeComponent();
		requests = new ArrayList(schedules);
		this.department = department;
		step = 1;
		nextButtonText = nextButton.Text;
		initialSize = Size;
		settingsPanel = new ScheduleSettingsPanel();
		settingsPanel.SetViewMode(CalendarView.Month);
		settingsPanel.AddChanged(new ChangedHandler(OnNotify));
		this.Controls.Add(settingsPanel);
	}

	#region events

	/// <summary>
	/// Adds a handler without a lock: it combines with the value read, then swaps the result in
	/// only if the field still holds that value. If another thread changed the field meanwhile,
	/// CompareExchange returns the newer value and the loop retries with it.
	/// </summary>
	public void SubscribeNotify(ChangedHandler handler)
	{
		ChangedHandler current = notifyHandler;
		ChangedHandler previous;
		do
		{
			previous = current;
			ChangedHandler combined = (ChangedHandler) (Delegate.Combine(previous, handler));
			current = Interlocked.CompareExchange(ref notifyHandler, combined, previous);
		}
		while ((object) current != (object) previous);
	}

	/// <summary>
	/// Same retry loop with Delegate.Remove; removing the last handler leaves the field null, so
	/// OnNotify skips the raise, and removing an absent handler leaves the list unchanged.
	/// </summary>
	public void UnsubscribeNotify(ChangedHandler handler)
	{
		ChangedHandler current = notifyHandler;
		ChangedHandler previous;
		do
		{
			previous = current;
			ChangedHandler combined = (ChangedHandler) (Delegate.Remove(previous, handler));
			current = Interlocked.CompareExchange(ref notifyHandler, combined, previous);
		}
		while ((object) current != (object) previous);
	}

	/// <summary>
	/// Same compare-and-swap pattern as SubscribeNotify, applied to the selection event.
	/// </summary>
	public void SubscribeSelection(WorkTemplateForm.TemplateChangedHandler handler)
	{
		WorkTemplateForm.TemplateChangedHandler current = selectionHandler;
		WorkTemplateForm.TemplateChangedHandler previous;
		do
		{
			previous = current;
			WorkTemplateForm.TemplateChangedHandler combined = (WorkTemplateForm.TemplateChangedHandler) (Delegate.Combine(previous, handler));
			current = Interlocked.CompareExchange(ref selectionHandler, combined, previous);
		}
		while ((object) current != (object) previous);
	}

	public void UnsubscribeSelection(WorkTemplateForm.TemplateChangedHandler handler)
	{
		WorkTemplateForm.TemplateChangedHandler current = selectionHandler;
		WorkTemplateForm.TemplateChangedHandler previous;
		do
		{
			previous = current;
			WorkTemplateForm.TemplateChangedHandler combined = (WorkTemplateForm.TemplateChangedHandler) (Delegate.Remove(previous, handler));
			current = Interlocked.CompareExchange(ref selectionHandler, combined, previous);
		}
		while ((object) current != (object) previous);
	}

	/// <summary>
	/// Same compare-and-swap pattern, applied to the event raised when the employee step starts
	/// loading.
	/// </summary>
	public void SubscribeDataAdded(DataChangedHandler handler)
	{
		DataChangedHandler current = dataAddedHandler;
		DataChangedHandler previous;
		do
		{
			previous = current;
			DataChangedHandler combined = (DataChangedHandler) (Delegate.Combine(previous, handler));
			current = Interlocked.CompareExchange(ref dataAddedHandler, combined, previous);
		}
		while ((object) current != (object) previous);
	}

	public void UnsubscribeDataAdded(DataChangedHandler handler)
	{
		DataChangedHandler current = dataAddedHandler;
		DataChangedHandler previous;
		do
		{
			previous = current;
			DataChangedHandler combined = (DataChangedHandler) (Delegate.Remove(previous, handler));
			current = Interlocked.CompareExchange(ref dataAddedHandler, combined, previous);
		}
		while ((object) current != (object) previous);
	}

	/// <summary>
	/// Same compare-and-swap pattern, applied to the event raised when the employee step has
	/// loaded.
	/// </summary>
	public void SubscribeClosing(DataChangedHandler handler)
	{
		DataChangedHandler current = closingHandler;
		DataChangedHandler previous;
		do
		{
			previous = current;
			DataChangedHandler combined = (DataChangedHandler) (Delegate.Combine(previous, handler));
			current = Interlocked.CompareExchange(ref closingHandler, combined, previous);
		}
		while ((object) current != (object) previous);
	}

	public void UnsubscribeClosing(DataChangedHandler handler)
	{
		DataChangedHandler current = closingHandler;
		DataChangedHandler previous;
		do
		{
			previous = current;
			DataChangedHandler combined = (DataChangedHandler) (Delegate.Remove(previous, handler));
			current = Interlocked.CompareExchange(ref closingHandler, combined, previous);
		}
		while ((object) current != (object) previous);
	}

	/// <summary>
	/// Same compare-and-swap pattern, applied to the error event forwarded from the employee step.
	/// </summary>
	public void SubscribeError(ErrorHandler handler)
	{
		ErrorHandler current = errorHandler;
		ErrorHandler previous;
		do
		{
			previous = current;
			ErrorHandler combined = (ErrorHandler) (Delegate.Combine(previous, handler));
			current = Interlocked.CompareExchange(ref errorHandler, combined, previous);
		}
		while ((object) current != (object) previous);
	}

	public void UnsubscribeError(ErrorHandler handler)
	{
		ErrorHandler current = errorHandler;
		ErrorHandler previous;
		do
		{
			previous = current;
			ErrorHandler combined = (ErrorHandler) (Delegate.Remove(previous, handler));
			current = Interlocked.CompareExchange(ref errorHandler, combined, previous);
		}
		while ((object) current != (object) previous);
	}

	#endregion

	/// <summary>
	/// Returns a sign string, a padding string chosen by digit count, then the magnitude. Values
	/// above 99 get no padding, 10 to 99 get padding, and 0 to 9 get widePadding. For example, -7
	/// takes the negative-sign string, becomes 7 and gets widePadding before "7".
	/// </summary>
	public static string FormatSignedNumber(int value)
	{
		string padding = StringResources.esp(563569888);
		string widePadding = StringResources.esp(563569896);

		string sign;
		if (value >= 0)
		{
			sign = StringResources.esp(563569888);
		}
		else
		{
			sign = StringResources.esp(563545331);
			value = -value;
		}
		if (value > 99)
			return sign + value.ToString();
		if (value > 9)
			return sign + padding + value.ToString();
		return sign + widePadding + value.ToString();
	}

	public ScheduleControl GetCurrentRequest()
	{
		return currentRequest;
	}

	/// <summary>
	/// Returns a new array each call; from step 3 on it includes the sheet under construction.
	/// </summary>
	public ScheduleControl[] GetRequestArray()
	{
		return (ScheduleControl[]) (requests.ToArray(typeof(ScheduleControl)));
	}

	public bool GetDisplayFlag()
	{
		return (settingsPanel.IsAvailable());
	}

	public string DisplayText()
	{
		return (settingsPanel.DisplayText());
	}

	/// <summary>
	/// Department.Licencja always gives an AugmentedDaySchedule, whatever the mode. Otherwise the
	/// SettingsStore mode chooses CalendarGrid or ScheduleGrid. Any other mode gives null, and
	/// OnNextClick treats null as a reason to return to step 1.
	/// </summary>
	private ScheduleControl CreateCalendarItem(string name, CalendarData data, Calendar period, string[] codes)
	{
		if (department == Department.Licencja)
		{
			return new AugmentedDaySchedule(name, data, period, codes);
		}
		if (SettingsStore.GetMode() == ActivityMode.Calendar)
		{
			return new CalendarGrid(name, data, period, codes);
		}
		if (SettingsStore.GetMode() == ActivityMode.Grid)
		{
			return new ScheduleGrid(name, data, period, codes);
		}
		return null;
	}

	/// <summary>
	/// Acts only when a sheet exists and has employees; an existing leave form is reused and moved
	/// to the new cell rather than recreated.
	/// </summary>
	private void ShowLeaveForm(GridCell cell)
	{
		if (currentRequest != null && currentRequest.GetEmployeeCount() > 0)
		{
			EnsureLeaveForm(cell);
			leaveForm.ChangeSlot(cell);
			if (!(leaveForm.Visible))
				leaveForm.Show(this);
		}
	}

	/// <summary>
	/// Creates the leave form only when none exists, passing the current sheet and an array of all
	/// requests taken now. The FormClosed handler clears the field, so the next call builds a fresh
	/// form.
	/// </summary>
	private void EnsureLeaveForm(GridCell cell)
	{
		if (leaveForm == null)
		{
			leaveForm = new LeaveRequestForm2(currentRequest, cell, (ScheduleControl[])(requests.ToArray(typeof(ScheduleControl))));
			leaveForm.FormClosed += new FormClosedEventHandler(OnLeaveFormClosed);
			leaveForm.AddKeyUpHandler(new KeyEventHandler(OnLeaveFormKeyUp));
			leaveForm.Owner = this;
		}
	}

	/// <summary>
	/// Moves the selection in the scroll host's inner panel and is called only from HandleKey after
	/// its step-3 guard. Modifiers come from Control.ModifierKeys and must equal Control exactly,
	/// so Ctrl+Shift+Home goes to the row start.
	/// </summary>
	private void NavigateGrid(object sender, KeyEventArgs e)
	{
		Keys modifiers = Control.ModifierKeys;
		switch (e.KeyCode)
		{
		case Keys.Home:
			if (modifiers == Keys.Control)
				scrollHost.innerPanel.MoveToFirstCell();
			else
				scrollHost.innerPanel.MoveToRowStart();
			break;

		case Keys.End:
			if (modifiers == Keys.Control)
				scrollHost.innerPanel.MoveToLastCell();
			else
				scrollHost.innerPanel.MoveToRowEnd();
			break;

		case Keys.Right:
			scrollHost.innerPanel.MoveRight();
			break;

		case Keys.Down:
			scrollHost.innerPanel.MoveDown();
			break;

		case Keys.Left:
			scrollHost.innerPanel.MoveLeft();
			break;

		case Keys.Up:
			scrollHost.innerPanel.MoveUp();
			break;
		}
	}

	/// <summary>
	/// True when the data access finds a stored schedule for the step's title and the calendar
	/// month, or when requests already holds a sheet with that name, year and month. If the lookup
	/// itself fails, its message is shown and false is returned, so the caller goes on as if none
	/// existed.
	/// </summary>
	private bool ScheduleExists()
	{
		string name = employeeStep.GetTitle();
		int year = calendar.GetMonthStart().Year;
		int month = calendar.GetMonthStart().Month;
		string message = null;
		bool exists;

		if (EmployeeDataAccess.ScheduleExists(name, (short) year, (byte) month, out exists, out message))
		{
			if (exists)
			{
				return (true);
			}

			// Every entry is cast to ScheduleControl, so whatever goes into requests, whether passed
			// in or added at step 2, must be one.
			for (int count = requests.Count, index = 0; index < count; index++)
			{
				ScheduleControl item = (ScheduleControl) (requests[index]);
				if (((ScheduleControl) item).GetName() == name && item.GetCalendarYear() == year && item.GetCalendarMonth() == month)
				{
					return (true);
				}
			}
		}
		else
		{
			MessageBoxHelper.Show(this, FormStartPosition.CenterParent, message, StringResources.esp(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		return (false);
	}

	/// <summary>
	/// Back and Next are locked while a step loads; OnStepLoaded or a validation failure unlocks
	/// them.
	/// </summary>
	private void LockButtons(bool locked)
	{
		backButton.Enabled = !locked;
		nextButton.Enabled = !locked;
	}

	/// <summary>
	/// Keeps at most one wait dialog, centred by converting this form's centre offset to screen
	/// coordinates. For a 674-wide form and a 200-wide dialog, X = (674 - 200) / 2 = 237. Hiding
	/// drops the reference, so the next show builds a new dialog.
	/// </summary>
	private void ShowWaitDialog(bool show)
	{
		if (show)
		{
			if (waitDialog == null)
			{
				waitDialog = new WaitDialog();
				waitDialog.Enabled = true;
				waitDialog.TopLevel = true;
				Point pt = new Point();
				pt.X = (this.Width - waitDialog.Width) / 2;
				pt.Y = (this.Height - waitDialog.Height) / 2;
				waitDialog.Location = this.PointToScreen(pt);
				waitDialog.Show(this);
			}

			this.Cursor = Cursors.WaitCursor;
			return;
		}

		if (waitDialog != null)
		{
			waitDialog.Visible = false;
			waitDialog = null;
		}

		this.Cursor = Cursors.Default;
	}

	/// <summary>
	/// bottomMargin is measured before any step is placed, so it reflects the designer layout; with
	/// the unscaled designer sizes it is 542 - 500 = 42. PlaceStep then sizes the form around the
	/// settings panel.
	/// </summary>
	private void OnFormLoad(object sender, EventArgs e)
	{
		this.BackColor = Grafik.Properties.Settings.Default.BackColor;
		bottomMargin = this.ClientRectangle.Height - helpButton.Top;
		PlaceStep(settingsPanel);
	}

	/// <summary>
	/// Advances the wizard by step. Steps 1 and 2 lock the buttons first; a validation failure or a
	/// reused panel unlocks them directly, and otherwise OnStepLoaded unlocks them once the new
	/// child reports it has loaded.
	/// </summary>
	private void OnNextClick(object sender, EventArgs e)
	{
		if (step == 1)
		{
			LockButtons(true);
			logoPanel.BackgroundImage = UiResources.ImageResource49();
			step = 2;
			// The period is read before deciding whether the existing employee step can be reused.
			calendar = settingsPanel.GetScheduleData();
			this.Cursor = Cursors.WaitCursor;
			// On the first visit the employee step is built and wired, and the buttons stay locked
			// until it raises its loaded event.
			if (employeeStep == null)
			{
				employeeStep = new EmployeeStep(calendar);
				employeeStep.AddProgressRaised(new WorkTemplateForm.TemplateChangedHandler(OnSelection));
				employeeStep.AddLoadingHandler(new DataChangedHandler(OnDataAdded));
				employeeStep.AddLoadedHandler(new DataChangedHandler(OnClosing));
				employeeStep.AddFailedHandler(new ErrorHandler(OnError));
				employeeStep.AddStepLoadedHandler(new LoadedHandler(OnStepLoaded));
				PlaceStep(employeeStep);
				settingsPanel.Visible = false;
				this.Controls.Add(employeeStep);
			}
			else if (employeeStep.GetYear() == (short) settingsPanel.GetScheduleData().GetYear()
			         && employeeStep.GetMonth() == settingsPanel.GetScheduleData().GetMonth())
			{
				PlaceStep(employeeStep);
				settingsPanel.Visible = false;
				employeeStep.Visible = true;
				LockButtons(false);
			}
			else
			{
				employeeStep.Dispose();
				employeeStep = new EmployeeStep(calendar);
				employeeStep.AddProgressRaised(new WorkTemplateForm.TemplateChangedHandler(OnSelection));
				employeeStep.AddLoadingHandler(new DataChangedHandler(OnDataAdded));
				employeeStep.AddLoadedHandler(new DataChangedHandler(OnClosing));
				employeeStep.AddFailedHandler(new ErrorHandler(OnError));
				employeeStep.AddStepLoadedHandler(new LoadedHandler(OnStepLoaded));
				PlaceStep(employeeStep);
				settingsPanel.Visible = false;
				this.Controls.Add(employeeStep);
			}

			this.Cursor = Cursors.Default;
			// Help text belongs to the step just left, so an open help window is closed.
			if (helpForm != null)
			{
				helpForm.Close();
			}
		}
		else if (step == 2)
		{
			LockButtons(true);
			// Each validation failure shows a message and unlocks the buttons so the user can
			// correct the step.
			if (employeeStep.GetTitle() == string.Empty)
			{
				MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.esp(563445413), StringResources.esp(563445334), MessageBoxButtons.OK, MessageBoxIcon.Error);
				LockButtons(false);
				return;
			}
			if (employeeStep.GetRows().Count == 0)
			{
				MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.esp(563445321), StringResources.esp(563445334), MessageBoxButtons.OK, MessageBoxIcon.Error);
				LockButtons(false);
				return;
			}

			this.Cursor = Cursors.WaitCursor;
			ShowWaitDialog(true);

			// For a duplicate, the message joins the title, the lower-cased month name (Names is
			// indexed by Month - 1, so 1 to 12 maps to 0 to 11) and the year, and the wizard stays
			// on step 2.
			if (ScheduleExists())
			{
				StringBuilder message = new StringBuilder(128);
				message.Append(StringResources.esp(563445710));
				message.Append(employeeStep.GetTitle());
				message.Append(StringResources.esp(563445692));
				message.Append(MonthNames.Names[calendar.GetMonthStart().Month - 1].ToLower());
				message.Append(StringResources.esp(563569888) + calendar.GetMonthStart().Year.ToString());
				message.AppendLine(StringResources.esp(563445665));

				ShowWaitDialog(false);
				this.Cursor = Cursors.Default;
				LockButtons(false);
				MessageBoxHelper.Show(this, FormStartPosition.CenterParent, message.ToString(), StringResources.esp(563445334), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			scheduleName = employeeStep.GetTitle();
			selectedCodes = employeeStep.GetNames();
			calendarData = employeeStep.GetSelection();
			currentRequest = calendarData == null ? null : CreateCalendarItem(scheduleName, calendarData, calendar, selectedCodes);
			// With no plan (the step has reported why) or no item type for this mode, the wizard
			// returns to step 1.
			if (currentRequest == null)
			{
				OnBackClick(null, null);
				ShowWaitDialog(false);
				return;
			}

			// The sheet's events are wired before it is hosted; a cell selection reaches
			// OnItemChanged and opens the leave form.
			currentRequest.AddChangeHandler(new ChangeHandler2(OnItemChanged));
			currentRequest.AddLeaveKindChosen(new LeaveKindHandler(OnLeaveTypeChosen));
			currentRequest.AddClearRequested(new SheetCommandHandler(OnEditRequested));
			currentRequest.AddClearRangeRequested(new SheetCommandHandler(OnRemoveRequested));
			currentRequest.AddDeleteRequested(new SheetCommandHandler(OnDeleteRequested));
			currentRequest.AddKeyUp(new KeyEventHandler(OnKeyUp));
			// The host starts 8 pixels below the logo and keeps bottomMargin free for the button
			// row.
			scrollHost = new ScrollHost(currentRequest, logoPanel.Height + 8, bottomMargin);
			scrollHost.AddKeyUpHandler(new KeyEventHandler(OnKeyUp));
			scrollHost.AddLoadedHandler(new LoadedHandler(OnStepLoaded));
			this.Controls.Add(scrollHost);
			employeeStep.Visible = false;
			logoPanel.BackgroundImage = UiResources.ImageResource50();
			// Next becomes the finish button; OnBackClick restores nextButtonText.
			nextButton.Text = StringResources.esp(563427227);
			// step must be 3 before PlaceStep, so the scroll host keeps its own width instead of
			// initialSize's.
			step = 3;
			PlaceStep(scrollHost);
			// Appended last so that OnBackClick from step 3 can remove it from the end.
			requests.Add(currentRequest);
			ShowWaitDialog(false);
			this.Cursor = Cursors.Default;

			if (helpForm != null)
			{
				helpForm.Close();
			}
		}
		else if (step == 3)
		{
			this.Cursor = Cursors.WaitCursor;
			ShowWaitDialog(true);
			// Generation receives every request, including the current one.
			currentRequest.GenerateSchedule((ScheduleControl[]) (requests.ToArray(typeof(ScheduleControl))));
			ShowWaitDialog(false);
			this.Cursor = Cursors.Default;

			// Setting DialogResult ends a modal ShowDialog with OK.
			DialogResult = DialogResult.OK;
			if (helpForm != null)
			{
				helpForm.Close();
			}
		}
	}

	/// <summary>
	/// Raised by the employee step and the scroll host once loaded; it re-enables Back and Next.
	/// </summary>
	private void OnStepLoaded(object sender, EventArgs e)
	{
		LockButtons(false);
	}

	/// <summary>
	/// Forwards the child's event to this form's subscribers; with none registered it does nothing.
	/// </summary>
	private void OnError(object sender, ErrorEventArgs e)
	{
		if (errorHandler != null)
		{
			errorHandler.Invoke(sender, e);
		}
	}

	private void OnClosing(object sender, DataEventArgs e)
	{
		if (closingHandler != null)
		{
			closingHandler.Invoke(sender, e);
		}
	}

	private void OnDataAdded(object sender, DataEventArgs e)
	{
		if (dataAddedHandler != null)
		{
			dataAddedHandler.Invoke(sender, e);
		}
	}

	private void OnSelection(object sender, WorkTemplateForm.TemplateChangesEventArgs e)
	{
		if (selectionHandler != null)
		{
			selectionHandler.Invoke(sender, e);
		}
	}

	/// <summary>
	/// Only steps 2 and 3 go back, and a click in step 1 does nothing. Going to step 1 disables
	/// Back, since no earlier step exists.
	/// </summary>
	private void OnBackClick(object sender, EventArgs e)
	{
		if (step == 2)
		{
			employeeStep.Visible = false;
			PlaceStep(settingsPanel);
			settingsPanel.Visible = true;
			step = 1;
			backButton.Enabled = false;
			nextButton.Focus();
			logoPanel.BackgroundImage = UiResources.ImageResource48();
			if (helpForm != null)
			{
				helpForm.Close();
			}
		}
		else if (step == 3)
		{
			// The scroll host is hidden, not removed, and the sheet built at step 2 leaves
			// requests, so the next Next rebuilds it.
			scrollHost.Visible = false;
			PlaceStep(employeeStep);
			requests.RemoveAt(requests.Count - 1);
			employeeStep.Visible = true;
			step = 2;
			nextButton.Text = nextButtonText;
			nextButton.Focus();
			logoPanel.BackgroundImage = UiResources.ImageResource49();
			if (helpForm != null)
			{
				helpForm.Close();
			}
		}
	}

	/// <summary>
	/// Shows one help window at a time, and a click while one is open does nothing. The size
	/// depends on the step: 400×220 at step 1, 600×300 at step 2, and the 400×280 default at step
	/// 3. An empty text for any other step shows a message instead.
	/// </summary>
	private void OnHelpClick(object sender, EventArgs e)
	{
		Size size = new Size(400, 280);
		if (helpForm == null)
		{
			string text = string.Empty;
			switch (step)
			{
			case 1:
				text = UiResources.TextResource07();
				size = new Size(400, 220);
				break;

			case 2:
				text = UiResources.TextResource17();
				size = new Size(600, 300);
				break;

			case 3:
				text = UiResources.TextResource18();
				break;
			}

			if (text == string.Empty)
			{
				MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.esp(563459383), StringResources.esp(563445334), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				helpForm = new PreviewForm(this.Text, text, size, PreviewForm.PreviewMode.Text);
				helpForm.FormClosed += new FormClosedEventHandler(OnHelpFormClosed);
				helpForm.Show(this);
			}
		}
	}

	/// <summary>
	/// Cancel still closes the dialog through its DialogResult. If a request was created and the
	/// data access reports that its schedule does not exist, DeleteMonth is called for the same name, year
	/// and month. An error from either call is only shown.
	/// </summary>
	private void OnCancelClick(object sender, EventArgs e)
	{
		if (currentRequest != null)
		{
			bool exists;
			string message = null;

			if (EmployeeDataAccess.ScheduleExists(((ScheduleControl) currentRequest).GetName(), (short) currentRequest.GetCalendarYear(), (byte) currentRequest.GetCalendarMonth(), out exists, out message))
			{
				if (!exists)
				{
					message = null;
					if (!EmployeeDataAccess.DeleteMonth(((ScheduleControl) currentRequest).GetName(), (short) currentRequest.GetCalendarYear(), (byte) currentRequest.GetCalendarMonth(), out message))
					{
						MessageBoxHelper.Show(this, FormStartPosition.CenterParent, message, StringResources.esp(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			else
			{
				MessageBoxHelper.Show(this, FormStartPosition.CenterParent, message, StringResources.esp(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}

	/// <summary>
	/// Clearing the reference lets OnHelpClick open a new help window.
	/// </summary>
	private void OnHelpFormClosed(object sender, FormClosedEventArgs e)
	{
		helpForm = null;
	}

	/// <summary>
	/// Forwards settings panel changes to notify subscribers.
	/// </summary>
	private void OnNotify(object sender, ChangingEventArgs e)
	{
		if (notifyHandler != null)
		{
			notifyHandler.Invoke(sender, e);
		}
	}

	/// <summary>
	/// Only Select changes open the leave form; the sender is cast to GridCell, so the sheet must
	/// raise this event with the cell as sender.
	/// </summary>
	private void OnItemChanged(object sender, ChangeArgs e)
	{
		ChangeKind kind = e.GetKind();
		if (kind != ChangeKind.Select)
		{
			return;
		}
		ShowLeaveForm((GridCell) sender);
	}

	/// <summary>
	/// Leave kinds chosen on the sheet go through ApplyLeaveType, which ignores kinds outside its
	/// list.
	/// </summary>
	private void OnLeaveTypeChosen(object sender, AbsenceKind kind)
	{
		ApplyLeaveType(kind);
	}

	/// <summary>
	/// Each sheet command maps to one leave-form command and is ignored while no leave form is
	/// open.
	/// </summary>
	private void OnEditRequested(object sender)
	{
		if (leaveForm != null)
		{
			leaveForm.ResetSelectedCell();
		}
	}

	private void OnRemoveRequested(object sender)
	{
		if (leaveForm != null)
		{
			leaveForm.BlockRange();
		}
	}

	private void OnDeleteRequested(object sender)
	{
		if (leaveForm != null)
		{
			leaveForm.DeleteSelected();
		}
	}

	/// <summary>
	/// Puts the control under the logo and resizes the form around it. Steps 1 and 2 force
	/// initialSize's width, while step 3 keeps the control's own width. The settings and employee
	/// panels get bottomMargin below them and others 15 more, so a 400-high panel at step 1 with
	/// margin 42 gives a client height of 60 + 400 + 42 = 502. The form is then centred in the
	/// working area, and a form larger than the screen is clamped to 0.
	/// </summary>
	private void PlaceStep(UserControl control)
	{
		control.Location = new Point(0, logoPanel.Height);
		if (step < 3)
		{
			control.Width = initialSize.Width;
		}
		int margin = control is ScheduleSettingsPanel || control is EmployeeStep ? bottomMargin : bottomMargin + 15;
		int width = control.Width;
		int height = control.Location.Y + control.Height + margin;
		ClientSize = new Size(width, height);
		Rectangle area = SystemInformation.WorkingArea;
		int left = (area.Width - this.Width) / 2;
		if (left < 0)
		{
			left = 0;
		}
		int top = (area.Height - this.Height) / 2;
		if (top < 0)
		{
			top = 0;
		}
		Location = new Point(left, top);
	}

	/// <summary>
	/// Clearing the field makes EnsureLeaveForm build a new form next time.
	/// </summary>
	private void OnLeaveFormClosed(object sender, FormClosedEventArgs e)
	{
		leaveForm = null;
	}

	private void OnKeyUp(object sender, KeyEventArgs e)
	{
		HandleKey(sender, e);
	}

	private void OnLeaveFormKeyUp(object sender, KeyEventArgs e)
	{
		HandleKey(sender, e);
	}

	/// <summary>
	/// Acts only in step 3 with a scroll host. Up and Down drive the leave form when it is open and
	/// the grid otherwise, while Left and Right act only on the leave form. Any key in step 3 ends
	/// with Activate, so focus comes back to this form after the leave form takes it.
	/// </summary>
	private void HandleKey(object sender, KeyEventArgs e)
	{
		if (scrollHost == null || step != 3)
		{
			return;
		}

		switch (e.KeyCode)
		{
		case Keys.End:
		case Keys.Home:
			NavigateGrid(sender, e);
			break;

		case Keys.Left:
			if (leaveForm != null)
			{
				// Shift with Control is tested first, so that pair is not taken as Shift alone.
				if (e.Shift && e.Control)
					leaveForm.DecrementBothDays();
				else if (e.Shift)
					leaveForm.DecrementEndDay();
				else if (e.Control)
					leaveForm.DecrementStartDay();
				else
					leaveForm.PositionHorizontal();
			}
			break;

		case Keys.Right:
			if (leaveForm != null)
			{
				// Here Shift maps to IncrementStartDay and Control to IncrementEndDay.
				if (e.Shift && e.Control)
					leaveForm.IncrementBothDays();
				else if (e.Shift)
					leaveForm.IncrementStartDay();
				else if (e.Control)
					leaveForm.IncrementEndDay();
				else
					leaveForm.SelectNextDay();
			}
			break;

		case Keys.Up:
			if (leaveForm != null)
				leaveForm.SelectPreviousEmployee();
			else
				NavigateGrid(sender, e);
			break;

		case Keys.Down:
			if (leaveForm != null)
				leaveForm.SelectNextEmployee();
			else
				NavigateGrid(sender, e);
			break;

		case Keys.Delete:
			if (leaveForm != null)
			{
				// Shift+Delete blocks the range except on AugmentedDaySchedule sheets, where
				// Delete always resets the selected cell.
				if (e.Shift && !(leaveForm.GetSchedule() is AugmentedDaySchedule))
					leaveForm.BlockRange();
				else
					leaveForm.ResetSelectedCell();
			}
			break;

		case Keys.Escape:
			if (leaveForm != null)
				leaveForm.CloseForm();
			break;

		case Keys.V:
			// Ctrl+Shift+V applies a range edit, except on AugmentedDaySchedule sheets.
			if (leaveForm != null && !(leaveForm.GetSchedule() is AugmentedDaySchedule) && e.Control && e.Shift)
				leaveForm.ApplyRangeEdit();
			break;

		case Keys.W:
			// Ctrl+W regenerates the schedule without closing the dialog, and with Control held
			// neither leave-type branch below fires.
			if (e.Control)
			{
				this.Cursor = Cursors.WaitCursor;
				currentRequest.GenerateSchedule((ScheduleControl[]) (requests.ToArray(typeof(ScheduleControl))));
				this.Cursor = Cursors.Default;
			}
			if (leaveForm != null)
			{
				if (e.Shift && !e.Control)
					leaveForm.SelectLeaveType(AbsenceKind.URLOP);
				else if (!e.Shift && !e.Control)
					leaveForm.SelectLeaveType(AbsenceKind.URLOP_WYCHOWAWCZY);
			}
			break;

		case Keys.C:
			if (leaveForm != null && e.Shift)
				leaveForm.SelectLeaveType(AbsenceKind.CHOROBOWE);
			break;

		case Keys.T:
			if (leaveForm != null && e.Shift)
				leaveForm.SelectLeaveType(AbsenceKind.DOD_URLOP);
			break;

		case Keys.B:
			if (leaveForm != null)
			{
				if (e.Shift)
					leaveForm.SelectLeaveType(AbsenceKind.BADANIA);
				else
					leaveForm.SelectLeaveType(AbsenceKind.URLOP_BEZPŁATNY);
			}
			break;

		case Keys.O:
			if (leaveForm != null)
			{
				if (e.Shift)
					leaveForm.SelectLeaveType(AbsenceKind.CareLeave);
				else
					leaveForm.SelectLeaveType(AbsenceKind.URLOP_OKOLICZNOŚCIOWY);
			}
			break;

		case Keys.D:
			if (leaveForm != null)
			{
				if (e.Shift)
					leaveForm.SelectLeaveType(AbsenceKind.DYZUR_PLATNY);
				else
					leaveForm.SelectLeaveType(AbsenceKind.OnCall);
			}
			break;

		case Keys.N:
			if (leaveForm != null)
			{
				if (e.Shift)
					leaveForm.SelectLeaveType(AbsenceKind.NIEOBECNOŚĆ);
				else
					leaveForm.SelectLeaveType(AbsenceKind.NIEOBECNOŚĆ_USPRAWIEDLIWIONA);
			}
			break;

		case Keys.S:
			if (leaveForm != null)
			{
				if (e.Shift && !e.Control)
					leaveForm.SelectLeaveType(AbsenceKind.SZKOLENIE);
				else if (!e.Shift && !e.Control)
					leaveForm.SelectLeaveType(AbsenceKind.WOLNE_ZA_SOBOTE);
			}
			break;

		case Keys.Z:
			if (leaveForm != null && !e.Shift && !e.Control)
				leaveForm.SelectLeaveType(AbsenceKind.URLOP_NA_ŻĄDANIE);
			break;

		case Keys.M:
			if (leaveForm != null && !e.Shift)
				leaveForm.SelectLeaveType(AbsenceKind.URLOP_MACIERZYŃSKI);
			break;

		case Keys.X:
			if (leaveForm != null && !e.Shift && !e.Control)
				leaveForm.SelectLeaveType(AbsenceKind.WOLNE_ZA_NIEDZIELE);
			break;

		case Keys.OemMinus:
			if (leaveForm != null && !e.Shift)
				leaveForm.SelectLeaveType(AbsenceKind.WYLOT);
			break;

		case Keys.OemQuestion:
			if (leaveForm != null && e.Shift)
				leaveForm.SelectLeaveType(AbsenceKind.ZAPYTAJNIK);
			break;

		case Keys.Space:
			if (leaveForm != null)
				leaveForm.SelectLeaveType(AbsenceKind.None2);
			break;

		// A plain digit n selects hour n, with 0 as 10, and Control adds 10. Shift adds 20 only
		// for 1 to 4 and matches Control for 5 to 0. For example, Shift+3 gives 23 and Shift+7
		// gives 17.
		case Keys.D1:
			if (leaveForm != null)
			{
				if (e.Shift)
					leaveForm.SelectHour(21);
				else if (e.Control)
					leaveForm.SelectHour(11);
				else
					leaveForm.SelectHour(1);
			}
			break;

		case Keys.D2:
			if (leaveForm != null)
			{
				if (e.Shift)
					leaveForm.SelectHour(22);
				else if (e.Control)
					leaveForm.SelectHour(12);
				else
					leaveForm.SelectHour(2);
			}
			break;

		case Keys.D3:
			if (leaveForm != null)
			{
				if (e.Shift)
					leaveForm.SelectHour(23);
				else if (e.Control)
					leaveForm.SelectHour(13);
				else
					leaveForm.SelectHour(3);
			}
			break;

		case Keys.D4:
			if (leaveForm != null)
			{
				if (e.Shift)
					leaveForm.SelectHour(24);
				else if (e.Control)
					leaveForm.SelectHour(14);
				else
					leaveForm.SelectHour(4);
			}
			break;

		case Keys.D5:
			if (leaveForm != null)
			{
				if (e.Shift)
					leaveForm.SelectHour(15);
				else if (e.Control)
					leaveForm.SelectHour(15);
				else
					leaveForm.SelectHour(5);
			}
			break;

		case Keys.D6:
			if (leaveForm != null)
			{
				if (e.Shift)
					leaveForm.SelectHour(16);
				else if (e.Control)
					leaveForm.SelectHour(16);
				else
					leaveForm.SelectHour(6);
			}
			break;

		case Keys.D7:
			if (leaveForm != null)
			{
				if (e.Shift)
					leaveForm.SelectHour(17);
				else if (e.Control)
					leaveForm.SelectHour(17);
				else
					leaveForm.SelectHour(7);
			}
			break;

		case Keys.D8:
			if (leaveForm != null)
			{
				if (e.Shift)
					leaveForm.SelectHour(18);
				else if (e.Control)
					leaveForm.SelectHour(18);
				else
					leaveForm.SelectHour(8);
			}
			break;

		case Keys.D9:
			if (leaveForm != null)
			{
				if (e.Shift)
					leaveForm.SelectHour(19);
				else if (e.Control)
					leaveForm.SelectHour(19);
				else
					leaveForm.SelectHour(9);
			}
			break;

		case Keys.D0:
			if (leaveForm != null)
			{
				if (e.Shift)
					leaveForm.SelectHour(20);
				else if (e.Control)
					leaveForm.SelectHour(20);
				else
					leaveForm.SelectHour(10);
			}
			break;

		// Numpad digits follow the plain and Control values of the top-row digits; Shift has no
		// value of its own here.
		case Keys.NumPad1:
			if (leaveForm != null)
			{
				if (e.Control)
					leaveForm.SelectHour(11);
				else
					leaveForm.SelectHour(1);
			}
			break;

		case Keys.NumPad2:
			if (leaveForm != null)
			{
				if (e.Control)
					leaveForm.SelectHour(12);
				else
					leaveForm.SelectHour(2);
			}
			break;

		case Keys.NumPad3:
			if (leaveForm != null)
			{
				if (e.Control)
					leaveForm.SelectHour(13);
				else
					leaveForm.SelectHour(3);
			}
			break;

		case Keys.NumPad4:
			if (leaveForm != null)
			{
				if (e.Control)
					leaveForm.SelectHour(14);
				else
					leaveForm.SelectHour(4);
			}
			break;

		case Keys.NumPad5:
			if (leaveForm != null)
			{
				if (e.Control)
					leaveForm.SelectHour(15);
				else
					leaveForm.SelectHour(5);
			}
			break;

		case Keys.NumPad6:
			if (leaveForm != null)
			{
				if (e.Control)
					leaveForm.SelectHour(16);
				else
					leaveForm.SelectHour(6);
			}
			break;

		case Keys.NumPad7:
			if (leaveForm != null)
			{
				if (e.Control)
					leaveForm.SelectHour(17);
				else
					leaveForm.SelectHour(7);
			}
			break;

		case Keys.NumPad8:
			if (leaveForm != null)
			{
				if (e.Control)
					leaveForm.SelectHour(18);
				else
					leaveForm.SelectHour(8);
			}
			break;

		case Keys.NumPad9:
			if (leaveForm != null)
			{
				if (e.Control)
					leaveForm.SelectHour(19);
				else
					leaveForm.SelectHour(9);
			}
			break;

		case Keys.NumPad0:
			if (leaveForm != null)
			{
				if (e.Control)
					leaveForm.SelectHour(20);
				else
					leaveForm.SelectHour(10);
			}
			break;

		// Ctrl+E opens the leave form on the first cell, only when none is open and the
		// sheet has employees.
		case Keys.E:
			if (e.Control && leaveForm == null && currentRequest != null && currentRequest.GetEmployeeCount() > 0)
			{
				GridCell cell = currentRequest.GetRowCell(0);
				ShowLeaveForm(cell);
			}
			break;
		}

		Activate();
	}

	/// <summary>
	/// Only the listed kinds are checked in the leave form and applied at once over its range.
	/// Other kinds, and any kind while no leave form is open, do nothing.
	/// </summary>
	private void ApplyLeaveType(AbsenceKind kind)
	{
		switch (kind)
		{
		case AbsenceKind.URLOP:
		case AbsenceKind.CHOROBOWE:
		case AbsenceKind.DOD_URLOP:
		case AbsenceKind.BADANIA:
		case AbsenceKind.CareLeave:
		case AbsenceKind.WYLOT:
		case AbsenceKind.URLOP_WYCHOWAWCZY:
		case AbsenceKind.URLOP_MACIERZYŃSKI:
		case AbsenceKind.URLOP_BEZPŁATNY:
			if (leaveForm != null)
			{
				leaveForm.CheckLeaveType(kind);
				leaveForm.ApplyRangeEdit();
			}
			break;
		}
	}

	/// <summary>
	/// base.Dispose also disposes the child controls still in Controls.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}

		base.Dispose(disposing);
	}

	/// <summary>
	/// Designer layout. Next is the AcceptButton, so Enter advances the wizard. Cancel carries
	/// DialogResult.Cancel, so it closes the dialog after OnCancelClick runs. Back starts disabled,
	/// and the form and every button send KeyUp to OnKeyUp.
	/// </summary>
	private void InitializeComponent()
	{
		logoPanel = new Panel();
		backButton = new Button();
		nextButton = new Button();
		cancelButton = new Button();
		helpButton = new Button();
		this.SuspendLayout();

		logoPanel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
		logoPanel.BackColor = SystemColors.Window;
		logoPanel.BackgroundImage = UiResources.ImageResource48();
		logoPanel.BackgroundImageLayout = ImageLayout.Stretch;
		logoPanel.Location = new Point(0, 0);
		logoPanel.Name = StringResources.esp(563413158);
		logoPanel.Size = new Size(677, 60);
		logoPanel.TabIndex = 0;

		backButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
		backButton.Enabled = false;
		backButton.Location = new Point(354, 505);
		backButton.Name = StringResources.esp(563459344);
		backButton.Size = new Size(75, 25);
		backButton.TabIndex = 1;
		backButton.Text = StringResources.esp(563459328);
		backButton.UseVisualStyleBackColor = true;
		backButton.Click += new EventHandler(OnBackClick);
		backButton.KeyUp += new KeyEventHandler(OnKeyUp);

		nextButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
		nextButton.Location = new Point(435, 505);
		nextButton.Name = StringResources.esp(563459839);
		nextButton.Size = new Size(75, 25);
		nextButton.TabIndex = 0;
		nextButton.Text = StringResources.esp(563459808);
		nextButton.UseVisualStyleBackColor = true;
		nextButton.Click += new EventHandler(OnNextClick);
		nextButton.KeyUp += new KeyEventHandler(OnKeyUp);

		cancelButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
		cancelButton.DialogResult = DialogResult.Cancel;
		cancelButton.Location = new Point(558, 505);
		cancelButton.Name = StringResources.esp(563570589);
		cancelButton.Size = new Size(75, 25);
		cancelButton.TabIndex = 2;
		cancelButton.Text = StringResources.esp(563570573);
		cancelButton.UseVisualStyleBackColor = true;
		cancelButton.Click += new EventHandler(OnCancelClick);
		cancelButton.KeyUp += new KeyEventHandler(OnKeyUp);

		helpButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
		helpButton.Location = new Point(37, 500);
		helpButton.Name = StringResources.esp(563570638);
		helpButton.Size = new Size(40, 35);
		helpButton.TabIndex = 3;
		helpButton.Text = StringResources.esp(563570608);
		helpButton.UseVisualStyleBackColor = true;
		helpButton.Click += new EventHandler(OnHelpClick);
		helpButton.KeyUp += new KeyEventHandler(OnKeyUp);

		AcceptButton = nextButton;
		this.AutoScaleDimensions = new SizeF(6F, 13F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.BackColor = SystemColors.Control;
		ClientSize = new Size(674, 542);
		this.Controls.Add(helpButton);
		this.Controls.Add(cancelButton);
		this.Controls.Add(nextButton);
		this.Controls.Add(backButton);
		this.Controls.Add(logoPanel);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		this.Name = StringResources.esp(563459792);
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		this.Text = StringResources.esp(563445334);
		Load += new EventHandler(OnFormLoad);
		this.KeyUp += new KeyEventHandler(OnKeyUp);
		this.ResumeLayout(false);
	}
}
