/*
 * Handles the main window's events: load, move and resize, closing, the five toolbar buttons, page
 * selection and the events raised by report pages. Ten report pages live in fields that stay null
 * until the page map first selects them, and every handler checks them for null before use.
 * Export, print and PDF share one path: the selected item's name goes through the report map to a
 * case, that case reads the page's context and parameters, builds a table, checks it, and passes a
 * job to RunExport, RunPrint or a worker started through SavePdf. Each button keeps a pressed flag
 * that MouseDown sets and MouseUp, MouseLeave and MouseMove clear.
 */
using Grafik;
using Grafik.Properties;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class MainForm5 : Form
{
	/// <summary>
	/// Runs after construction, so the stored back color replaces the designer's
	/// SystemColors.Control. The toolbar's button color is set separately.
	/// </summary>
	private void MainForm_Load(object sender, EventArgs e)
	{
		// Applied in Load rather than the constructor, so the designer's colour set in
		// InitializeComponent is already in place and gets overwritten here.
		this.BackColor = Settings.Default.BackColor;
		// The window icon comes from the resource helper, not from the designer.
		this.Icon = UiResources.IconResource04();
		// Gives the toolbar buttons the same stored colour as the form. Without this call the
		// buttons keep their own colour, because setting the form's BackColor does not change it.
		this.buttonCollection1.SetButtonBackColor(Settings.Default.BackColor);
		// Runs last. Anything ApplyConfiguration changes on the form wins over the colour and icon
		// set above.
		this.ApplyConfiguration();
	}

	/// <summary>
	/// Records every move in the stored layout, but only once construction has finished.
	/// </summary>
	private void MainForm_LocationChanged(object sender, EventArgs e)
	{
		// While layoutReady is false, no move is written, so the stored position keeps its earlier
		// value.
		if (this.layoutReady)
		{
			// The handler casts the sender to Form, so it only works on a form. For a top-level
			// window Location is in screen coordinates, and that is what gets stored.
			Point location = ((Form) sender).Location;
			// Left and top are written as two separate calls on every move, even when only one of
			// them changed.
			WindowLayouts.ExplorerLeft(location.X);
			WindowLayouts.ExplorerTop(location.Y);
		}
	}

	/// <summary>
	/// Writes the size the same way LocationChanged writes the position, and is gated by the same
	/// layoutReady flag. Every change of Size raises this, including one from maximizing, so the
	/// stored size follows that change too.
	/// </summary>
	private void MainForm_SizeChanged(object sender, EventArgs e)
	{
		if (this.layoutReady)
		{
			// Form.Size is the outer size, with borders and title bar included. It uses the same
			// units as MinimumSize (1194x734), not ClientSize (1189x703).
			Size size = ((Form) sender).Size;
			// Width and height are stored separately, the same way left and top are in the
			// location handler.
			WindowLayouts.ExplorerWidth(size.Width);
			WindowLayouts.ExplorerHeight(size.Height);
		}
	}

	/// <summary>
	/// Shuts pages down in three passes: stop all loading, then cancel remaining work, then wait
	/// until every created page reports idle. Pages never opened are null and skipped in every
	/// pass. The close itself is never cancelled here.
	/// </summary>
	private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
	{
		// First pass. Every created page is asked to stop loading before any page is asked to
		// cancel work. Pages that were never selected are still null and are skipped.
		if (this.listPanel != null)
			this.listPanel.CancelLoading();
		if (this.reportPageController != null)
			this.reportPageController.CancelLoading();
		if (this.summaryController != null)
			this.summaryController.CancelLoading();
		if (this.timesheetView != null)
			this.timesheetView.CancelLoading();
		if (this.scheduleForm != null)
			this.scheduleForm.CancelLoading();
		if (this.summaryView != null)
			this.summaryView.CancelLoading();
		if (this.shiftSummaryForm != null)
			this.shiftSummaryForm.CancelLoading();
		if (this.shiftReportForm != null)
			this.shiftReportForm.CancelLoading();
		if (this.tablePanel != null)
			this.tablePanel.CancelLoading();
		if (this.timesheetReportForm != null)
			this.timesheetReportForm.CancelLoading();
		// The second pass starts only after every page has been told to stop loading.
		if (this.listPanel != null)
			this.listPanel.CancelWork();
		// Each page gets CancelWork in the same fixed order as the first pass. The order of the
		// pages matches across all three passes.
		if (this.reportPageController != null)
			this.reportPageController.CancelWork();
		if (this.summaryController != null)
			this.summaryController.CancelWork();
		if (this.timesheetView != null)
			this.timesheetView.CancelWork();
		if (this.scheduleForm != null)
			this.scheduleForm.CancelWork();
		if (this.summaryView != null)
			this.summaryView.CancelWork();
		if (this.shiftSummaryForm != null)
			this.shiftSummaryForm.CancelWork();
		if (this.shiftReportForm != null)
			this.shiftReportForm.CancelWork();
		if (this.tablePanel != null)
			this.tablePanel.CancelWork();
		// When this call returns, the idle loop below polls every created page until each one
		// reports idle.
		if (this.timesheetReportForm != null)
			this.timesheetReportForm.CancelWork();
		// The wait has no timeout. If a page never becomes idle, the window stays in this loop.
		while ((this.listPanel != null && !this.listPanel.IsIdle())
			|| (this.reportPageController != null && !this.reportPageController.IsIdle())
			|| (this.summaryController != null && !this.summaryController.IsIdle())
			|| (this.timesheetView != null && !this.timesheetView.IsIdle())
			|| (this.scheduleForm != null && !this.scheduleForm.IsIdle())
			|| (this.summaryView != null && !this.summaryView.IsIdle())
			|| (this.shiftSummaryForm != null && !this.shiftSummaryForm.IsIdle())
			|| (this.shiftReportForm != null && !this.shiftReportForm.IsIdle())
			|| (this.tablePanel != null && !this.tablePanel.IsIdle())
			|| (this.timesheetReportForm != null && !this.timesheetReportForm.IsIdle()))
		{
			// Pumps the message queue instead of sleeping, so the window keeps painting and
			// processing messages while pages wind down. Other handlers of this form, toolbar
			// clicks included, can run during this wait.
			Application.DoEvents();
		}
	}

	/// <summary>
	/// Maps job severity to an icon. Any value other than Error or Warning shows as Information.
	/// </summary>
	private void ShowMessage(string text, MessageSeverity severity)
	{
		// Assigned in every branch of the switch, including default, so it is always set before
		// the call below uses it.
		MessageBoxIcon icon;
		switch (severity)
		{
			// Only Error and Warning have their own icon. Every other value falls through to
			// default.
			case MessageSeverity.Error:
				icon = MessageBoxIcon.Error;
				break;
			case MessageSeverity.Warning:
				icon = MessageBoxIcon.Warning;
				break;
			default:
				icon = MessageBoxIcon.Information;
				break;
		}
		// The form is passed as owner with CenterParent, so the box is modal to this window and
		// centred on it. The caption comes from one resource id, and ShowWorkerMessage uses the
		// same id.
		MessageBoxHelper.Show(this, FormStartPosition.CenterParent, text, StringResources.Get(563523958), MessageBoxButtons.OK, icon);
	}

	/// <summary>
	/// Wired to every page's section-load event, so export, print and PDF stay disabled while a
	/// page loads. Preview and collapse are not touched.
	/// </summary>
	private void DisableReportButtons()
	{
		// Export, print and the PDF button are disabled in one go. Their MouseUp handlers still
		// run if a press reaches them, because these setters only change the buttons' state.
		this.buttonCollection1.SetExportEnabled(false);
		this.buttonCollection1.SetPrintEnabled(false);
		// The copy setter controls the button whose MouseUp builds a PDF.
		this.buttonCollection1.SetCopyEnabled(false);
	}

	/// <summary>
	/// Wired to each page's finished event. The buttons come back on even when access is denied,
	/// and in that case the error message appears again after every finished load.
	/// </summary>
	private void EnableReportButtons(ReportBase page)
	{
		// The buttons are re-enabled whether or not access is granted. The access check below only
		// adds a message.
		this.buttonCollection1.SetExportEnabled(true);
		this.buttonCollection1.SetPrintEnabled(true);
		this.buttonCollection1.SetCopyEnabled(true);
		// Checks the page that raised the finished event, which need not be the page currently
		// shown.
		if (!page.HasAccess())
		{
			// The page's caption is the box title, so the message names the report that failed.
			MessageBoxHelper.Show(this, FormStartPosition.CenterParent, page.GetAccessErrorText(), page.Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}

	/// <summary>
	/// A press only arms the action. The export runs on release, and only if the pointer stayed on
	/// the button in between.
	/// </summary>
	private void ExportButton_MouseDown(object sender, MouseEventArgs e)
	{
		// Shows the pressed image for as long as the button is held.
		this.buttonCollection1.SetExportImage(UiResources.ImageResource29());
		// MouseUp reads this flag. MouseLeave and MouseMove can clear it before then.
		this.exportPressed = true;
	}

	private void ExportButton_MouseUp(object sender, MouseEventArgs e)
	{
		// The pointer is still over the button on release, so the hover image is shown rather than
		// the idle one.
		this.buttonCollection1.SetExportImage(UiResources.ImageResource28());
		// Only a release that follows a press on this button, with the pointer kept inside, gets
		// past this check.
		if (this.exportPressed)
		{
			// Nothing is selected, for example after collapse cleared the selection.
			if (this.mainMenuStrip1.GetSelected() == null)
			{
				// The first resource is the message text. The second is the caption shared by all
				// no-selection and no-data boxes in this file.
				MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.Get(563523944), StringResources.Get(563552177), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				// GetSelected is called a second time here. The check above guarantees it is not
				// null.
				string name = this.mainMenuStrip1.GetSelected().Name;
				int index;
				// A null name, or one missing from the report map, ends the click without any
				// message.
				if (name != null && GetReportItemIndex().TryGetValue(name, out index))
				{
					// The locals are shared by all cases. Each case assigns only the ones its job
					// takes, which meets C#'s definite-assignment rule inside that case.
					ReportContext context;
					DataTable table;
					short level;
					short value;
					byte period;
					byte group;
					string text;
					// Each case reads its page field without a null check. It relies on the page
					// having been created when its item was selected, since selection is what
					// constructs it.
					switch (index)
					{
						// List page. Its job takes only the table, the context and the level.
						case 0:
							// The context is read first, because it decides below which table gets
							// built.
							context = this.listPanel.GetContext();
							table = null;
							level = this.listPanel.GetLevel();
							// All exports the secondary table and Selected the primary one. Any
							// other context leaves table null, which CheckExportData reports
							// before stopping.
							if (context == ReportContext.All)
								table = this.listPanel.BuildSecondaryTable();
							else if (context == ReportContext.Selected)
								table = this.listPanel.BuildPrimaryTable();
							// A false result has already shown its own message, so the break
							// leaves the switch silently.
							if (!this.CheckExportData(table, this.listPanel))
								break;
							// using disposes the exporter even if Export throws.
							using (ListExporter exporter = new ListExporter(table, context, level))
							{
								// RunExport attaches ShowMessage as the error handler and exports
								// under the selected item's name.
								this.RunExport(exporter);
							}
							break;
						// Timesheet view. Same as case 0, plus the selected period as a byte.
						case 1:
							context = this.timesheetView.GetContext();
							table = null;
							level = this.timesheetView.GetLevel();
							period = this.timesheetView.GetSelectedPeriod();
							if (context == ReportContext.All)
								table = this.timesheetView.BuildSecondaryTable();
							else if (context == ReportContext.Selected)
								table = this.timesheetView.BuildPrimaryTable();
							if (!this.CheckExportData(table, this.timesheetView))
								break;
							using (MonthTitlePrinter printer = new MonthTitlePrinter(table, context, level, period))
							{
								this.RunExport(printer);
							}
							break;
						// Report page controller. Its job also takes the page's last input text.
						case 2:
							context = this.reportPageController.GetContext();
							table = null;
							level = this.reportPageController.GetLevel();
							text = this.reportPageController.LastInput();
							if (context == ReportContext.All)
								table = this.reportPageController.BuildSecondaryTable();
							else if (context == ReportContext.Selected)
								table = this.reportPageController.BuildPrimaryTable();
							if (!this.CheckExportData(table, this.reportPageController))
								break;
							using (TitledTablePrinter printer = new TitledTablePrinter(table, context, level, text))
							{
								this.RunExport(printer);
							}
							break;
						// Schedule page. Period and text come from the page's last level and last
						// text.
						case 3:
							context = this.scheduleForm.GetContext();
							table = null;
							level = this.scheduleForm.GetLevel();
							period = this.scheduleForm.GetLastLevel();
							text = this.scheduleForm.GetLastText();
							if (context == ReportContext.All)
								table = this.scheduleForm.BuildSecondaryTable();
							else if (context == ReportContext.Selected)
								table = this.scheduleForm.BuildPrimaryTable();
							if (!this.CheckExportData(table, this.scheduleForm))
								break;
							using (SortExporter exporter = new SortExporter(table, context, level, period, text))
							{
								this.RunExport(exporter);
							}
							break;
						// Summary controller. Like case 0, only table, context and level go to the
						// job.
						case 4:
							context = this.summaryController.GetContext();
							table = null;
							level = this.summaryController.GetLevel();
							if (context == ReportContext.All)
								table = this.summaryController.BuildSecondaryTable();
							else if (context == ReportContext.Selected)
								table = this.summaryController.BuildPrimaryTable();
							if (!this.CheckExportData(table, this.summaryController))
								break;
							using (ChartExporter exporter = new ChartExporter(table, context, level))
							{
								this.RunExport(exporter);
							}
							break;
						// Summary view. Same shape as case 1, with the selected period.
						case 5:
							context = this.summaryView.GetContext();
							table = null;
							level = this.summaryView.GetLevel();
							period = this.summaryView.GetSelectedPeriod();
							if (context == ReportContext.All)
								table = this.summaryView.BuildSecondaryTable();
							else if (context == ReportContext.Selected)
								table = this.summaryView.BuildPrimaryTable();
							if (!this.CheckExportData(table, this.summaryView))
								break;
							using (ViewExporter exporter = new ViewExporter(table, context, level, period))
							{
								this.RunExport(exporter);
							}
							break;
						// Shift summary. Period, year value and group index go to the job in that
						// order after the level.
						case 6:
							context = this.shiftSummaryForm.GetContext();
							table = null;
							level = this.shiftSummaryForm.GetLevel();
							period = this.shiftSummaryForm.GetPeriodIndex();
							value = this.shiftSummaryForm.GetYearValue();
							group = this.shiftSummaryForm.GetGroupIndex();
							if (context == ReportContext.All)
								table = this.shiftSummaryForm.BuildSecondaryTable();
							else if (context == ReportContext.Selected)
								table = this.shiftSummaryForm.BuildPrimaryTable();
							if (!this.CheckExportData(table, this.shiftSummaryForm))
								break;
							using (MonthRangeHeaderPrinter printer = new MonthRangeHeaderPrinter(table, context, level, period, value, group))
							{
								this.RunExport(printer);
							}
							break;
						// Shift report. The same three values as case 6, followed by the selected
						// name.
						case 7:
							context = this.shiftReportForm.GetContext();
							table = null;
							level = this.shiftReportForm.GetLevel();
							period = this.shiftReportForm.GetPeriodIndex();
							value = this.shiftReportForm.GetYearValue();
							group = this.shiftReportForm.GetGroupIndex();
							text = this.shiftReportForm.GetSelectedName();
							if (context == ReportContext.All)
								table = this.shiftReportForm.BuildSecondaryTable();
							else if (context == ReportContext.Selected)
								table = this.shiftReportForm.BuildPrimaryTable();
							if (!this.CheckExportData(table, this.shiftReportForm))
								break;
							using (NamedMonthRangePrinter printer = new NamedMonthRangePrinter(table, context, level, period, value, group, text))
							{
								this.RunExport(printer);
							}
							break;
						// Table panel. Its arguments match case 6, but it uses a different job
						// class.
						case 8:
							context = this.tablePanel.GetContext();
							table = null;
							level = this.tablePanel.GetLevel();
							period = this.tablePanel.GetPeriodIndex();
							value = this.tablePanel.GetYearValue();
							group = this.tablePanel.GetGroupIndex();
							if (context == ReportContext.All)
								table = this.tablePanel.BuildSecondaryTable();
							else if (context == ReportContext.Selected)
								table = this.tablePanel.BuildPrimaryTable();
							if (!this.CheckExportData(table, this.tablePanel))
								break;
							using (MonthRangeTitlePrinter printer = new MonthRangeTitlePrinter(table, context, level, period, value, group))
							{
								this.RunExport(printer);
							}
							break;
						case 9:
							// Timesheet report. It is the only case that passes a form to its job.
							context = this.timesheetReportForm.GetContext();
							table = null;
							level = this.timesheetReportForm.GetLevel();
							// This page fills the shared locals differently: period holds the
							// selected month, value the employee id and group the selected year.
							// The form itself is passed as well.
							period = this.timesheetReportForm.GetSelectedMonth();
							value = this.timesheetReportForm.GetEmployeeId();
							group = this.timesheetReportForm.GetSelectedYear();
							if (context == ReportContext.All)
								table = this.timesheetReportForm.BuildSecondaryTable();
							else if (context == ReportContext.Selected)
								table = this.timesheetReportForm.BuildPrimaryTable();
							if (!this.CheckExportData(table, this.timesheetReportForm))
								break;
							// The job receives the timesheet report form itself, on top of the
							// values read from it above.
							using (SummaryExporter exporter = new SummaryExporter(table, context, level, period, value, group, this.timesheetReportForm))
							{
								this.RunExport(exporter);
							}
							break;
					}
				}
			}
		}
		// Cleared on every release, so a release without a new press does nothing.
		this.exportPressed = false;
	}

	/// <summary>
	/// Hover image. MouseUp sets the same image, since after a release the pointer is normally
	/// still over the button.
	/// </summary>
	private void ExportButton_MouseEnter(object sender, EventArgs e)
	{
		this.buttonCollection1.SetExportImage(UiResources.ImageResource28());
	}

	private void ExportButton_MouseLeave(object sender, EventArgs e)
	{
		// Idle image, shown once the pointer has left.
		this.buttonCollection1.SetExportImage(UiResources.ImageResource27());
		// Leaving the button cancels a pending press, even if capture would still deliver the
		// release.
		this.exportPressed = false;
	}

	/// <summary>
	/// Capture is released once the pointer leaves, so the later button-up does not reach this
	/// button and the action is dropped. The bounds include Width and Height: on a button 40 wide,
	/// X 40 still counts as inside and 41 does not.
	/// </summary>
	private void ExportButton_MouseMove(object sender, MouseEventArgs e)
	{
		// Coordinates are relative to the button. While the mouse is captured, MouseMove keeps
		// arriving with values outside its bounds, and negative ones mean left of or above the
		// button.
		if (e.X < 0 || e.Y < 0 || e.X > ((Control) sender).Width || e.Y > ((Control) sender).Height)
		{
			((Control) sender).Capture = false;
			// Cleared as well, so even a release that still reached this handler would not start
			// an export.
			this.exportPressed = false;
		}
	}

	/// <summary>
	/// Print uses the same press, move, leave and release pattern as export, with its own flag and
	/// images.
	/// </summary>
	private void PrintButton_MouseDown(object sender, MouseEventArgs e)
	{
		this.buttonCollection1.SetPrintImage(UiResources.ImageResource26());
		this.printPressed = true;
	}

	/// <summary>
	/// Uses the same press-and-release rule and the same per-report arguments as export. Every job
	/// here is printed with mes set to false.
	/// </summary>
	private void PrintButton_MouseUp(object sender, MouseEventArgs e)
	{
		// Same hover image that PrintButton_MouseEnter sets.
		this.buttonCollection1.SetPrintImage(UiResources.ImageResource25());
		if (this.printPressed)
		{
			// The no-selection path matches export, with a print-specific message under the shared
			// caption.
			if (this.mainMenuStrip1.GetSelected() == null)
			{
				MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.Get(563523868), StringResources.Get(563552177), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				string name = this.mainMenuStrip1.GetSelected().Name;
				int index;
				// Cases 0 to 9 match the export cases with the same number, reading the same
				// getters and building the same job classes. Only the final call differs, so a
				// change to one path usually belongs in the other too.
				if (name != null && GetReportItemIndex().TryGetValue(name, out index))
				{
					ReportContext context;
					DataTable table;
					short level;
					short value;
					byte period;
					byte group;
					string text;
					switch (index)
					{
						// List page. This case and those below hand the job to RunPrint with false
						// instead of calling RunExport.
						case 0:
							context = this.listPanel.GetContext();
							table = null;
							level = this.listPanel.GetLevel();
							if (context == ReportContext.All)
								table = this.listPanel.BuildSecondaryTable();
							else if (context == ReportContext.Selected)
								table = this.listPanel.BuildPrimaryTable();
							if (!this.CheckExportData(table, this.listPanel))
								break;
							using (ListExporter exporter = new ListExporter(table, context, level))
							{
								// The job goes to RunPrint with the flag false. RunPrint passes
								// that flag on to Print unchanged.
								this.RunPrint(exporter, false);
							}
							break;
						case 1:
							context = this.timesheetView.GetContext();
							table = null;
							level = this.timesheetView.GetLevel();
							period = this.timesheetView.GetSelectedPeriod();
							if (context == ReportContext.All)
								table = this.timesheetView.BuildSecondaryTable();
							else if (context == ReportContext.Selected)
								table = this.timesheetView.BuildPrimaryTable();
							if (!this.CheckExportData(table, this.timesheetView))
								break;
							using (MonthTitlePrinter printer = new MonthTitlePrinter(table, context, level, period))
							{
								// As in export, the period read from the timesheet view goes to
								// the printer after the level.
								this.RunPrint(printer, false);
							}
							break;
						case 2:
							context = this.reportPageController.GetContext();
							table = null;
							level = this.reportPageController.GetLevel();
							text = this.reportPageController.LastInput();
							if (context == ReportContext.All)
								table = this.reportPageController.BuildSecondaryTable();
							else if (context == ReportContext.Selected)
								table = this.reportPageController.BuildPrimaryTable();
							if (!this.CheckExportData(table, this.reportPageController))
								break;
							using (TitledTablePrinter printer = new TitledTablePrinter(table, context, level, text))
							{
								// The last input text is passed as it is, even if it is null or
								// empty.
								this.RunPrint(printer, false);
							}
							break;
						case 3:
							context = this.scheduleForm.GetContext();
							table = null;
							level = this.scheduleForm.GetLevel();
							period = this.scheduleForm.GetLastLevel();
							text = this.scheduleForm.GetLastText();
							if (context == ReportContext.All)
								table = this.scheduleForm.BuildSecondaryTable();
							else if (context == ReportContext.Selected)
								table = this.scheduleForm.BuildPrimaryTable();
							if (!this.CheckExportData(table, this.scheduleForm))
								break;
							using (SortExporter exporter = new SortExporter(table, context, level, period, text))
							{
								// Period and text come from the schedule page's last level and
								// last text, as in export.
								this.RunPrint(exporter, false);
							}
							break;
						case 4:
							context = this.summaryController.GetContext();
							table = null;
							level = this.summaryController.GetLevel();
							if (context == ReportContext.All)
								table = this.summaryController.BuildSecondaryTable();
							else if (context == ReportContext.Selected)
								table = this.summaryController.BuildPrimaryTable();
							if (!this.CheckExportData(table, this.summaryController))
								break;
							using (ChartExporter exporter = new ChartExporter(table, context, level))
							{
								this.RunPrint(exporter, false);
							}
							break;
						case 5:
							context = this.summaryView.GetContext();
							table = null;
							level = this.summaryView.GetLevel();
							period = this.summaryView.GetSelectedPeriod();
							if (context == ReportContext.All)
								table = this.summaryView.BuildSecondaryTable();
							else if (context == ReportContext.Selected)
								table = this.summaryView.BuildPrimaryTable();
							if (!this.CheckExportData(table, this.summaryView))
								break;
							using (ViewExporter exporter = new ViewExporter(table, context, level, period))
							{
								// Summary view printer. It takes the period after the level, like
								// its export twin.
								this.RunPrint(exporter, false);
							}
							break;
						case 6:
							context = this.shiftSummaryForm.GetContext();
							table = null;
							level = this.shiftSummaryForm.GetLevel();
							period = this.shiftSummaryForm.GetPeriodIndex();
							value = this.shiftSummaryForm.GetYearValue();
							group = this.shiftSummaryForm.GetGroupIndex();
							if (context == ReportContext.All)
								table = this.shiftSummaryForm.BuildSecondaryTable();
							else if (context == ReportContext.Selected)
								table = this.shiftSummaryForm.BuildPrimaryTable();
							if (!this.CheckExportData(table, this.shiftSummaryForm))
								break;
							using (MonthRangeHeaderPrinter printer = new MonthRangeHeaderPrinter(table, context, level, period, value, group))
							{
								// The six arguments are in the same order as in the export case
								// for this page.
								this.RunPrint(printer, false);
							}
							break;
						case 7:
							context = this.shiftReportForm.GetContext();
							table = null;
							level = this.shiftReportForm.GetLevel();
							period = this.shiftReportForm.GetPeriodIndex();
							value = this.shiftReportForm.GetYearValue();
							group = this.shiftReportForm.GetGroupIndex();
							text = this.shiftReportForm.GetSelectedName();
							if (context == ReportContext.All)
								table = this.shiftReportForm.BuildSecondaryTable();
							else if (context == ReportContext.Selected)
								table = this.shiftReportForm.BuildPrimaryTable();
							if (!this.CheckExportData(table, this.shiftReportForm))
								break;
							using (NamedMonthRangePrinter printer = new NamedMonthRangePrinter(table, context, level, period, value, group, text))
							{
								// Prints with the selected name as the last argument, as in
								// export.
								this.RunPrint(printer, false);
							}
							break;
						case 8:
							context = this.tablePanel.GetContext();
							table = null;
							level = this.tablePanel.GetLevel();
							period = this.tablePanel.GetPeriodIndex();
							value = this.tablePanel.GetYearValue();
							group = this.tablePanel.GetGroupIndex();
							if (context == ReportContext.All)
								table = this.tablePanel.BuildSecondaryTable();
							else if (context == ReportContext.Selected)
								table = this.tablePanel.BuildPrimaryTable();
							if (!this.CheckExportData(table, this.tablePanel))
								break;
							using (MonthRangeTitlePrinter printer = new MonthRangeTitlePrinter(table, context, level, period, value, group))
							{
								// Table panel. Same arguments as case 6, with its own printer
								// class.
								this.RunPrint(printer, false);
							}
							break;
						case 9:
							context = this.timesheetReportForm.GetContext();
							table = null;
							level = this.timesheetReportForm.GetLevel();
							// Month, employee id and year fill period, value and group, matching
							// export case 9.
							period = this.timesheetReportForm.GetSelectedMonth();
							value = this.timesheetReportForm.GetEmployeeId();
							group = this.timesheetReportForm.GetSelectedYear();
							if (context == ReportContext.All)
								table = this.timesheetReportForm.BuildSecondaryTable();
							else if (context == ReportContext.Selected)
								table = this.timesheetReportForm.BuildPrimaryTable();
							if (!this.CheckExportData(table, this.timesheetReportForm))
								break;
							using (SummaryExporter exporter = new SummaryExporter(table, context, level, period, value, group, this.timesheetReportForm))
							{
								// The form itself is passed to the job here too.
								this.RunPrint(exporter, false);
							}
							break;
					}
				}
			}
		}
		// Cleared on every release, as for export.
		this.printPressed = false;
	}

	private void PrintButton_MouseEnter(object sender, EventArgs e)
	{
		// Hover image for print, matching the one set after a release.
		this.buttonCollection1.SetPrintImage(UiResources.ImageResource25());
	}

	private void PrintButton_MouseLeave(object sender, EventArgs e)
	{
		// Leaving resets the image and drops any pending print press.
		this.buttonCollection1.SetPrintImage(UiResources.ImageResource24());
		this.printPressed = false;
	}

	private void PrintButton_MouseMove(object sender, MouseEventArgs e)
	{
		// Same bounds rule as the export button, including the edge: the pixel at Width still
		// counts as inside.
		if (e.X < 0 || e.Y < 0 || e.X > ((Control) sender).Width || e.Y > ((Control) sender).Height)
		{
			((Control) sender).Capture = false;
			this.printPressed = false;
		}
	}

	private void CopyButton_MouseDown(object sender, MouseEventArgs e)
	{
		// The PDF button's pressed image. This press arms the flag that MouseUp checks.
		this.buttonCollection1.SetCopyImage(UiResources.ImageResource23());
		this.copyPressed = true;
	}

	/// <summary>
	/// Builds a PDF of the selected report. The data check runs before any report object is built,
	/// and the save dialog opens only after the worker is wired.
	/// </summary>
	private void CopyButton_MouseUp(object sender, MouseEventArgs e)
	{
		// Hover image, matching CopyButton_MouseEnter.
		this.buttonCollection1.SetCopyImage(UiResources.ImageResource22());
		if (this.copyPressed)
		{
			if (this.mainMenuStrip1.GetSelected() == null)
			{
				// Uses the same resource id as CheckPdfData's null-table box.
				MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.Get(563526845), StringResources.Get(563552177), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				string name = this.mainMenuStrip1.GetSelected().Name;
				int index;
				// Same report-map lookup as export and print. An unknown name ends the click with
				// no message.
				if (name != null && GetReportItemIndex().TryGetValue(name, out index))
				{
					ReportContext context;
					DataTable table;
					short level;
					short value;
					byte period;
					byte group;
					string text;
					// title is the suggested file name, report the PDF model and worker the object
					// that writes it. All three are set only after the data check passes.
					string title;
					PdfReportBase report;
					AsyncRecipientWorker worker;
					// Fetched once and placed between the variable parts of each suggested file
					// name.
					string separator = StringResources.Get(563556473);
					switch (index)
					{
						// List page. The same table rules as export apply, but the check uses PDF
						// wording.
						case 0:
							context = this.listPanel.GetContext();
							table = null;
							level = this.listPanel.GetLevel();
							if (context == ReportContext.All)
								table = this.listPanel.BuildSecondaryTable();
							else if (context == ReportContext.Selected)
								table = this.listPanel.BuildPrimaryTable();
							// On failure the message has already been shown and nothing is built.
							if (!this.CheckPdfData(table, this.listPanel))
								break;
							// The suggested name is the prefix followed by the level; with level 2
							// it ends in 2.
							title = StringResources.Get(563524217) + level;
							// The PDF classes are separate from the export and print job classes,
							// although they take the same arguments.
							report = new VariantSection(table, context, level);
							// Only wiring happens here. No file is written until SavePdf gets a
							// path.
							worker = this.CreateWorker(report);
							// Cancelling the dialog leaves the worker built but never run.
							this.SavePdf(title, worker);
							break;
						case 1:
							context = this.timesheetView.GetContext();
							table = null;
							level = this.timesheetView.GetLevel();
							period = this.timesheetView.GetSelectedPeriod();
							if (context == ReportContext.All)
								table = this.timesheetView.BuildSecondaryTable();
							else if (context == ReportContext.Selected)
								table = this.timesheetView.BuildPrimaryTable();
							if (!this.CheckPdfData(table, this.timesheetView))
								break;
							// Numbers are appended through ToString. With period 3 and level 2 the
							// name reads prefix, 3, separator, 2.
							title = StringResources.Get(563524188) + period + separator + level;
							// With period 3 and level 2 this report gets the values that made up
							// the title above.
							report = new MonthlyReport(table, context, level, period);
							worker = this.CreateWorker(report);
							this.SavePdf(title, worker);
							break;
						case 2:
							context = this.reportPageController.GetContext();
							table = null;
							level = this.reportPageController.GetLevel();
							text = this.reportPageController.LastInput();
							if (context == ReportContext.All)
								table = this.reportPageController.BuildSecondaryTable();
							else if (context == ReportContext.Selected)
								table = this.reportPageController.BuildPrimaryTable();
							if (!this.CheckPdfData(table, this.reportPageController))
								break;
							// Concatenation turns a null text into an empty string. With text null
							// and level 2 the name reads prefix, separator, 2.
							title = StringResources.Get(563524113) + text + separator + level;
							report = new TitledSection(table, context, level, text);
							worker = this.CreateWorker(report);
							this.SavePdf(title, worker);
							break;
						case 3:
							context = this.scheduleForm.GetContext();
							table = null;
							level = this.scheduleForm.GetLevel();
							period = this.scheduleForm.GetLastLevel();
							text = this.scheduleForm.GetLastText();
							if (context == ReportContext.All)
								table = this.scheduleForm.BuildSecondaryTable();
							else if (context == ReportContext.Selected)
								table = this.scheduleForm.BuildPrimaryTable();
							if (!this.CheckPdfData(table, this.scheduleForm))
								break;
							// The text comes first, then period and level, each preceded by the
							// separator.
							title = StringResources.Get(563524592) + text + separator + period + separator + level;
							// The report takes level, period, text in that order, while the title
							// puts text first.
							report = new LabeledMonthlyReport(table, context, level, period, text);
							worker = this.CreateWorker(report);
							this.SavePdf(title, worker);
							break;
						case 4:
							context = this.summaryController.GetContext();
							table = null;
							level = this.summaryController.GetLevel();
							if (context == ReportContext.All)
								table = this.summaryController.BuildSecondaryTable();
							else if (context == ReportContext.Selected)
								table = this.summaryController.BuildPrimaryTable();
							if (!this.CheckPdfData(table, this.summaryController))
								break;
							// Prefix followed by the level, as in case 0.
							title = StringResources.Get(563524541) + level;
							report = new DefaultSection(table, context, level);
							worker = this.CreateWorker(report);
							this.SavePdf(title, worker);
							break;
						case 5:
							context = this.summaryView.GetContext();
							table = null;
							level = this.summaryView.GetLevel();
							period = this.summaryView.GetSelectedPeriod();
							if (context == ReportContext.All)
								table = this.summaryView.BuildSecondaryTable();
							else if (context == ReportContext.Selected)
								table = this.summaryView.BuildPrimaryTable();
							if (!this.CheckPdfData(table, this.summaryView))
								break;
							// Period comes before the level in the name, as in case 1.
							title = StringResources.Get(563524507) + period + separator + level;
							// This constructor takes period before level. The export and print
							// jobs for the same page take level before period.
							report = new ViewQuery(table, context, period, level);
							worker = this.CreateWorker(report);
							this.SavePdf(title, worker);
							break;
						case 6:
							context = this.shiftSummaryForm.GetContext();
							table = null;
							level = this.shiftSummaryForm.GetLevel();
							value = this.shiftSummaryForm.GetYearValue();
							period = this.shiftSummaryForm.GetPeriodIndex();
							group = this.shiftSummaryForm.GetGroupIndex();
							if (context == ReportContext.All)
								table = this.shiftSummaryForm.BuildSecondaryTable();
							else if (context == ReportContext.Selected)
								table = this.shiftSummaryForm.BuildPrimaryTable();
							if (!this.CheckPdfData(table, this.shiftSummaryForm))
								break;
							// The full pattern is prefix, period, separator, level, a second fixed
							// part, group, separator, value. With period 1, level 2, group 3 and
							// value 15, the numbers appear in the order 1, 2, 3, 15.
							title = StringResources.Get(563524422) + period + separator + level + StringResources.Get(563524390) + group + separator + value;
							// The report receives level, period, value, group, while the title
							// lists them as period, level, group, value.
							report = new DateRangeSection(table, context, level, period, value, group);
							worker = this.CreateWorker(report);
							this.SavePdf(title, worker);
							break;
						case 7:
							context = this.shiftReportForm.GetContext();
							table = null;
							level = this.shiftReportForm.GetLevel();
							value = this.shiftReportForm.GetYearValue();
							period = this.shiftReportForm.GetPeriodIndex();
							group = this.shiftReportForm.GetGroupIndex();
							text = this.shiftReportForm.GetSelectedName();
							if (context == ReportContext.All)
								table = this.shiftReportForm.BuildSecondaryTable();
							else if (context == ReportContext.Selected)
								table = this.shiftReportForm.BuildPrimaryTable();
							if (!this.CheckPdfData(table, this.shiftReportForm))
								break;
							// With text A, period 1, level 2, group 3 and value 15, the name reads
							// prefix, A, separator, 1, separator, 2, second fixed part, 3,
							// separator, 15.
							title = StringResources.Get(563524395) + text + separator + period + separator + level + StringResources.Get(563524390) + group + separator + value;
							report = new NamedPdfReport(table, context, level, period, value, group, text);
							worker = this.CreateWorker(report);
							this.SavePdf(title, worker);
							break;
						case 8:
							context = this.tablePanel.GetContext();
							table = null;
							level = this.tablePanel.GetLevel();
							value = this.tablePanel.GetYearValue();
							period = this.tablePanel.GetPeriodIndex();
							group = this.tablePanel.GetGroupIndex();
							if (context == ReportContext.All)
								table = this.tablePanel.BuildSecondaryTable();
							else if (context == ReportContext.Selected)
								table = this.tablePanel.BuildPrimaryTable();
							if (!this.CheckPdfData(table, this.tablePanel))
								break;
							// Same pattern as case 6 with its own prefix. Only the first resource
							// id differs.
							title = StringResources.Get(563526903) + period + separator + level + StringResources.Get(563524390) + group + separator + value;
							report = new MonthlyPdfReport(table, context, level, period, value, group);
							worker = this.CreateWorker(report);
							this.SavePdf(title, worker);
							break;
						case 9:
							context = this.timesheetReportForm.GetContext();
							table = null;
							level = this.timesheetReportForm.GetLevel();
							period = this.timesheetReportForm.GetSelectedMonth();
							value = this.timesheetReportForm.GetEmployeeId();
							group = this.timesheetReportForm.GetSelectedYear();
							if (context == ReportContext.All)
								table = this.timesheetReportForm.BuildSecondaryTable();
							else if (context == ReportContext.Selected)
								table = this.timesheetReportForm.BuildPrimaryTable();
							if (!this.CheckPdfData(table, this.timesheetReportForm))
								break;
							// Here period is the month, value the employee id and group the year.
							// The name therefore reads month, level, year, employee id.
							title = StringResources.Get(563526866) + period + separator + level + StringResources.Get(563524390) + group + separator + value;
							// The form goes to the report as well, as in the export and print
							// cases for this page.
							report = new SummaryQuery(table, context, level, period, value, group, this.timesheetReportForm);
							worker = this.CreateWorker(report);
							this.SavePdf(title, worker);
							break;
					}
				}
			}
		}
		// Cleared on every release, as for export and print.
		this.copyPressed = false;
	}

	/// <summary>
	/// Always shows the error icon, whatever severity the worker passes.
	/// </summary>
	private void ShowWorkerMessage(string text, MessageSeverity severity)
	{
		// The icon is fixed here, unlike ShowMessage, which maps severity to an icon. The caption
		// is the same.
		MessageBoxHelper.Show(this, FormStartPosition.CenterParent, text, StringResources.Get(563523958), MessageBoxButtons.OK, MessageBoxIcon.Error);
	}

	/// <summary>
	/// Relays a PDF worker's start to AddReset subscribers. Nothing happens when none are
	/// registered.
	/// </summary>
	private void OnWorkerStarted()
	{
		// A null field means no AddReset subscriber, and the call is skipped.
		if (this.resetHandler != null)
		{
			this.resetHandler();
		}
	}

	/// <summary>
	/// Passes worker progress to AddValueChanged subscribers with this form as sender, not the
	/// worker.
	/// </summary>
	private void OnWorkerProgress(AsyncRecipientWorker worker, int value)
	{
		if (this.valueChangedHandler != null)
		{
			// The worker argument is dropped. Subscribers see this form and the raw value.
			this.valueChangedHandler(this, value);
		}
	}

	/// <summary>
	/// Relays worker completion to AddFinished subscribers.
	/// </summary>
	private void OnWorkerCompleted()
	{
		// Checked for null like the other relays, so a worker can finish with no subscribers.
		if (this.completedHandler != null)
		{
			this.completedHandler();
		}
	}

	private void CopyButton_MouseEnter(object sender, EventArgs e)
	{
		// Hover image for the PDF button, the same one MouseUp sets.
		this.buttonCollection1.SetCopyImage(UiResources.ImageResource22());
	}

	private void CopyButton_MouseLeave(object sender, EventArgs e)
	{
		// Leaving drops a pending PDF press, as for export.
		this.buttonCollection1.SetCopyImage(UiResources.ImageResource21());
		this.copyPressed = false;
	}

	private void CopyButton_MouseMove(object sender, MouseEventArgs e)
	{
		// Same edge rule as the export button: x equal to Width still counts as inside.
		if (e.X < 0 || e.Y < 0 || e.X > ((Control) sender).Width || e.Y > ((Control) sender).Height)
		{
			((Control) sender).Capture = false;
			this.copyPressed = false;
		}
	}

	private void PreviewButton_MouseDown(object sender, MouseEventArgs e)
	{
		// The preview button opens the help window. Its press only arms the flag.
		this.buttonCollection1.SetPreviewImage(UiResources.ImageResource17());
		this.previewPressed = true;
	}

	private void PreviewButton_MouseUp(object sender, MouseEventArgs e)
	{
		// Hover image, shown whether or not a window opens.
		this.buttonCollection1.SetPreviewImage(UiResources.ImageResource16());
		// Only one help window exists at a time. While helpForm is set, further presses do
		// nothing, not even bring it forward.
		if (this.previewPressed && this.helpForm == null)
		{
			// The window caption is reused as the help title, and 600x400 is the help window's
			// initial size.
			this.helpForm = new PreviewForm(this.Text, UiResources.TextResource04(), new Size(600, 400), PreviewForm.PreviewMode.Text);
			// Clearing the field on close lets the next press open a fresh window.
			this.helpForm.FormClosed += new FormClosedEventHandler(this.HelpForm_FormClosed);
			// Owned by this form, so it stays above it and closes with it.
			this.helpForm.Show(this);
		}
		// Cleared even when a window already existed and nothing was opened.
		this.previewPressed = false;
	}

	private void PreviewButton_MouseEnter(object sender, EventArgs e)
	{
		// Hover image, the same one MouseUp sets.
		this.buttonCollection1.SetPreviewImage(UiResources.ImageResource16());
	}

	private void PreviewButton_MouseLeave(object sender, EventArgs e)
	{
		// Idle image. A pending preview press is dropped.
		this.buttonCollection1.SetPreviewImage(UiResources.ImageResource15());
		this.previewPressed = false;
	}

	private void PreviewButton_MouseMove(object sender, MouseEventArgs e)
	{
		// Same capture release as the other buttons.
		if (e.X < 0 || e.Y < 0 || e.X > ((Control) sender).Width || e.Y > ((Control) sender).Height)
		{
			((Control) sender).Capture = false;
			this.previewPressed = false;
		}
	}

	private void CollapseButton_MouseDown(object sender, MouseEventArgs e)
	{
		// Pressed image for collapse. The flag arms the hide in MouseUp.
		this.buttonCollection1.SetCollapseImage(UiResources.ImageResource20());
		this.collapsePressed = true;
	}

	/// <summary>
	/// Collapse hides every page but keeps it. Its state and handlers survive, and selecting the
	/// item again shows the same page.
	/// </summary>
	private void CollapseButton_MouseUp(object sender, MouseEventArgs e)
	{
		// Hover image, restored whether or not anything is hidden.
		this.buttonCollection1.SetCollapseImage(UiResources.ImageResource19());
		if (this.collapsePressed)
		{
			// Each created and visible page is hidden. Null pages are skipped, and pages that are
			// already hidden are left alone.
			if (this.listPanel != null && this.listPanel.Visible)
				this.listPanel.Visible = false;
			if (this.timesheetView != null && this.timesheetView.Visible)
				this.timesheetView.Visible = false;
			if (this.reportPageController != null && this.reportPageController.Visible)
				this.reportPageController.Visible = false;
			if (this.summaryController != null && this.summaryController.Visible)
				this.summaryController.Visible = false;
			if (this.scheduleForm != null && this.scheduleForm.Visible)
				this.scheduleForm.Visible = false;
			if (this.summaryView != null && this.summaryView.Visible)
				this.summaryView.Visible = false;
			if (this.shiftSummaryForm != null && this.shiftSummaryForm.Visible)
				this.shiftSummaryForm.Visible = false;
			if (this.shiftReportForm != null && this.shiftReportForm.Visible)
				this.shiftReportForm.Visible = false;
			if (this.tablePanel != null && this.tablePanel.Visible)
				this.tablePanel.Visible = false;
			if (this.timesheetReportForm != null && this.timesheetReportForm.Visible)
				this.timesheetReportForm.Visible = false;
			// With no selection, export, print and PDF reply with their no-selection message.
			this.mainMenuStrip1.ClearSelection();
		}
		// Cleared on every release, so only a fresh press collapses again.
		this.collapsePressed = false;
	}

	private void CollapseButton_MouseEnter(object sender, EventArgs e)
	{
		// Hover image, the same one MouseUp sets.
		this.buttonCollection1.SetCollapseImage(UiResources.ImageResource19());
	}

	private void CollapseButton_MouseLeave(object sender, EventArgs e)
	{
		// Idle image. A pending collapse press is dropped.
		this.buttonCollection1.SetCollapseImage(UiResources.ImageResource18());
		this.collapsePressed = false;
	}

	private void CollapseButton_MouseMove(object sender, MouseEventArgs e)
	{
		// Same bounds rule as the other buttons.
		if (e.X < 0 || e.Y < 0 || e.X > ((Control) sender).Width || e.Y > ((Control) sender).Height)
		{
			((Control) sender).Capture = false;
			this.collapsePressed = false;
		}
	}

	/// <summary>
	/// Called once per page, when it is created. Later selections only toggle Visible, so each page
	/// is added to the panel a single time.
	/// </summary>
	private void ShowPage(ReportBase page)
	{
		// Fill docking makes the page follow the panel, which is anchored on all four sides.
		page.Dock = DockStyle.Fill;
		// Adding the page to the desktop panel's Controls makes the panel its parent, so disposing
		// the panel disposes the page too.
		this.panel1Desktop.Controls.Add(page);
		// Shown right away. Callers have already hidden every other page.
		page.Visible = true;
		// Denied access locks the page instead of removing it, so the page stays in the panel.
		if (!page.HasAccess())
		{
			// A locked page stays in the panel and keeps its place, so selecting it again only
			// toggles Visible.
			page.SetLocked(true);
			// The page's own caption titles the box, as in EnableReportButtons.
			MessageBoxHelper.Show(this, FormStartPosition.CenterParent, page.GetAccessErrorText(), page.Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}

	/// <summary>
	/// Hides every other visible page, then shows the chosen one, building it on first use. Case
	/// numbers come from the page map, not the report map. Names absent from that map are ignored,
	/// so the current page stays as it is.
	/// </summary>
	private void PageStrip_SelectionChanged(object sender, EventArgs e)
	{
		// The name comes from the sender, not from mainMenuStrip1.GetSelected, which the toolbar
		// handlers use.
		string name = ((NavigationGroup) sender).Name;
		int index;
		// A null name or a name missing from the page map changes nothing, and the current page
		// stays visible.
		if (name == null || !GetPageItemIndex().TryGetValue(name, out index))
			return;
		// Page map cases: 0 list, 1 report page controller, 2 summary controller, 3 timesheet
		// view, 4 schedule, 5 summary view, 6 shift summary, 7 shift report, 8 table, 9 timesheet
		// report.
		switch (index)
		{
			case 0:
				if (this.timesheetView != null && this.timesheetView.Visible)
					this.timesheetView.Visible = false;
				if (this.reportPageController != null && this.reportPageController.Visible)
					this.reportPageController.Visible = false;
				if (this.summaryController != null && this.summaryController.Visible)
					this.summaryController.Visible = false;
				if (this.scheduleForm != null && this.scheduleForm.Visible)
					this.scheduleForm.Visible = false;
				if (this.summaryView != null && this.summaryView.Visible)
					this.summaryView.Visible = false;
				if (this.shiftSummaryForm != null && this.shiftSummaryForm.Visible)
					this.shiftSummaryForm.Visible = false;
				if (this.shiftReportForm != null && this.shiftReportForm.Visible)
					this.shiftReportForm.Visible = false;
				if (this.tablePanel != null && this.tablePanel.Visible)
					this.tablePanel.Visible = false;
				if (this.timesheetReportForm != null && this.timesheetReportForm.Visible)
					this.timesheetReportForm.Visible = false;
				// The first selection creates the page and subscribes the handlers once. Event
				// names differ per page type but reach the same four handlers: loading disables
				// the buttons, finishing enables them, and failures or messages lock the page.
				if (this.listPanel == null)
				{
					// Built once. The field keeps it afterwards, and every later check relies on
					// it being non-null.
					this.listPanel = new ListPanel();
					// Loading disables export, print and PDF through DisableReportButtons.
					this.listPanel.AddSectionLoad(new ReportBase.SectionLoadHandler(this.DisableReportButtons));
					// Finishing re-enables them and shows the access error if access is missing.
					this.listPanel.AddFinished(new ReportBase.FinishedHandler(this.EnableReportButtons));
					// Failed and Error both lock the page, and each shows its own message.
					this.listPanel.AddFailed(new ReportBase.FailedHandler(this.OnPageFailed));
					this.listPanel.AddError(new ReportBase.ErrorHandler(this.OnPageMessage));
					// ShowPage docks the page, adds it to the desktop panel and checks access
					// once.
					this.ShowPage(this.listPanel);
				}
				else if (!this.listPanel.Visible)
				{
					// An existing page is only shown again, and no further handlers are added.
					this.listPanel.Visible = true;
				}
				// Each case ends here. Only one page is made visible per selection.
				break;
			case 1:
				if (this.listPanel != null && this.listPanel.Visible)
					this.listPanel.Visible = false;
				if (this.timesheetView != null && this.timesheetView.Visible)
					this.timesheetView.Visible = false;
				if (this.summaryController != null && this.summaryController.Visible)
					this.summaryController.Visible = false;
				if (this.scheduleForm != null && this.scheduleForm.Visible)
					this.scheduleForm.Visible = false;
				if (this.summaryView != null && this.summaryView.Visible)
					this.summaryView.Visible = false;
				if (this.shiftSummaryForm != null && this.shiftSummaryForm.Visible)
					this.shiftSummaryForm.Visible = false;
				if (this.shiftReportForm != null && this.shiftReportForm.Visible)
					this.shiftReportForm.Visible = false;
				if (this.tablePanel != null && this.tablePanel.Visible)
					this.tablePanel.Visible = false;
				if (this.timesheetReportForm != null && this.timesheetReportForm.Visible)
					this.timesheetReportForm.Visible = false;
				if (this.reportPageController == null)
				{
					// Report page controller, built on its first selection with the same four
					// handlers as the list page.
					this.reportPageController = new ReportPageController();
					this.reportPageController.AddSectionLoad(new ReportBase.SectionLoadHandler(this.DisableReportButtons));
					this.reportPageController.AddFinished(new ReportBase.FinishedHandler(this.EnableReportButtons));
					this.reportPageController.AddFailed(new ReportBase.FailedHandler(this.OnPageFailed));
					this.reportPageController.AddError(new ReportBase.ErrorHandler(this.OnPageMessage));
					this.ShowPage(this.reportPageController);
				}
				else if (!this.reportPageController.Visible)
				{
					this.reportPageController.Visible = true;
				}
				break;
			case 2:
				if (this.listPanel != null && this.listPanel.Visible)
					this.listPanel.Visible = false;
				if (this.timesheetView != null && this.timesheetView.Visible)
					this.timesheetView.Visible = false;
				if (this.reportPageController != null && this.reportPageController.Visible)
					this.reportPageController.Visible = false;
				if (this.scheduleForm != null && this.scheduleForm.Visible)
					this.scheduleForm.Visible = false;
				if (this.summaryView != null && this.summaryView.Visible)
					this.summaryView.Visible = false;
				if (this.shiftSummaryForm != null && this.shiftSummaryForm.Visible)
					this.shiftSummaryForm.Visible = false;
				if (this.shiftReportForm != null && this.shiftReportForm.Visible)
					this.shiftReportForm.Visible = false;
				if (this.tablePanel != null && this.tablePanel.Visible)
					this.tablePanel.Visible = false;
				if (this.timesheetReportForm != null && this.timesheetReportForm.Visible)
					this.timesheetReportForm.Visible = false;
				if (this.summaryController == null)
				{
					// Summary controller, page map case 2. In the report map it is case 4.
					this.summaryController = new SummaryController();
					this.summaryController.AddSectionLoad(new ReportBase.SectionLoadHandler(this.DisableReportButtons));
					this.summaryController.AddFinished(new ReportBase.FinishedHandler(this.EnableReportButtons));
					this.summaryController.AddFailed(new ReportBase.FailedHandler(this.OnPageFailed));
					this.summaryController.AddError(new ReportBase.ErrorHandler(this.OnPageMessage));
					this.ShowPage(this.summaryController);
				}
				else if (!this.summaryController.Visible)
				{
					this.summaryController.Visible = true;
				}
				break;
			case 3:
				if (this.listPanel != null && this.listPanel.Visible)
					this.listPanel.Visible = false;
				if (this.reportPageController != null && this.reportPageController.Visible)
					this.reportPageController.Visible = false;
				if (this.summaryController != null && this.summaryController.Visible)
					this.summaryController.Visible = false;
				if (this.scheduleForm != null && this.scheduleForm.Visible)
					this.scheduleForm.Visible = false;
				if (this.summaryView != null && this.summaryView.Visible)
					this.summaryView.Visible = false;
				if (this.shiftSummaryForm != null && this.shiftSummaryForm.Visible)
					this.shiftSummaryForm.Visible = false;
				if (this.shiftReportForm != null && this.shiftReportForm.Visible)
					this.shiftReportForm.Visible = false;
				if (this.tablePanel != null && this.tablePanel.Visible)
					this.tablePanel.Visible = false;
				if (this.timesheetReportForm != null && this.timesheetReportForm.Visible)
					this.timesheetReportForm.Visible = false;
				if (this.timesheetView == null)
				{
					// Timesheet view, page map case 3. In the report map it is case 1.
					this.timesheetView = new TimesheetView();
					this.timesheetView.AddSectionLoad(new ReportBase.SectionLoadHandler(this.DisableReportButtons));
					this.timesheetView.AddFinished(new ReportBase.FinishedHandler(this.EnableReportButtons));
					this.timesheetView.AddFailed(new ReportBase.FailedHandler(this.OnPageFailed));
					this.timesheetView.AddError(new ReportBase.ErrorHandler(this.OnPageMessage));
					this.ShowPage(this.timesheetView);
				}
				else if (!this.timesheetView.Visible)
				{
					this.timesheetView.Visible = true;
				}
				break;
			case 4:
				if (this.listPanel != null && this.listPanel.Visible)
					this.listPanel.Visible = false;
				if (this.timesheetView != null && this.timesheetView.Visible)
					this.timesheetView.Visible = false;
				if (this.reportPageController != null && this.reportPageController.Visible)
					this.reportPageController.Visible = false;
				if (this.summaryController != null && this.summaryController.Visible)
					this.summaryController.Visible = false;
				if (this.summaryView != null && this.summaryView.Visible)
					this.summaryView.Visible = false;
				if (this.shiftSummaryForm != null && this.shiftSummaryForm.Visible)
					this.shiftSummaryForm.Visible = false;
				if (this.shiftReportForm != null && this.shiftReportForm.Visible)
					this.shiftReportForm.Visible = false;
				if (this.tablePanel != null && this.tablePanel.Visible)
					this.tablePanel.Visible = false;
				if (this.timesheetReportForm != null && this.timesheetReportForm.Visible)
					this.timesheetReportForm.Visible = false;
				if (this.scheduleForm == null)
				{
					// Schedule page, page map case 4. In the report map it is case 3.
					this.scheduleForm = new ScheduleForm();
					this.scheduleForm.AddSectionLoad(new ReportBase.SectionLoadHandler(this.DisableReportButtons));
					this.scheduleForm.AddFinished(new ReportBase.FinishedHandler(this.EnableReportButtons));
					this.scheduleForm.AddFailed(new ReportBase.FailedHandler(this.OnPageFailed));
					this.scheduleForm.AddError(new ReportBase.ErrorHandler(this.OnPageMessage));
					this.ShowPage(this.scheduleForm);
				}
				else if (!this.scheduleForm.Visible)
				{
					this.scheduleForm.Visible = true;
				}
				break;
			case 5:
				if (this.listPanel != null && this.listPanel.Visible)
					this.listPanel.Visible = false;
				if (this.timesheetView != null && this.timesheetView.Visible)
					this.timesheetView.Visible = false;
				if (this.reportPageController != null && this.reportPageController.Visible)
					this.reportPageController.Visible = false;
				if (this.summaryController != null && this.summaryController.Visible)
					this.summaryController.Visible = false;
				if (this.scheduleForm != null && this.scheduleForm.Visible)
					this.scheduleForm.Visible = false;
				if (this.shiftSummaryForm != null && this.shiftSummaryForm.Visible)
					this.shiftSummaryForm.Visible = false;
				if (this.shiftReportForm != null && this.shiftReportForm.Visible)
					this.shiftReportForm.Visible = false;
				if (this.tablePanel != null && this.tablePanel.Visible)
					this.tablePanel.Visible = false;
				if (this.timesheetReportForm != null && this.timesheetReportForm.Visible)
					this.timesheetReportForm.Visible = false;
				if (this.summaryView == null)
				{
					// Summary view. It is case 5 in both maps.
					this.summaryView = new SummaryView();
					this.summaryView.AddSectionLoad(new ReportBase.SectionLoadHandler(this.DisableReportButtons));
					this.summaryView.AddFinished(new ReportBase.FinishedHandler(this.EnableReportButtons));
					this.summaryView.AddFailed(new ReportBase.FailedHandler(this.OnPageFailed));
					this.summaryView.AddError(new ReportBase.ErrorHandler(this.OnPageMessage));
					this.ShowPage(this.summaryView);
				}
				else if (!this.summaryView.Visible)
				{
					this.summaryView.Visible = true;
				}
				break;
			case 6:
				if (this.listPanel != null && this.listPanel.Visible)
					this.listPanel.Visible = false;
				if (this.timesheetView != null && this.timesheetView.Visible)
					this.timesheetView.Visible = false;
				if (this.reportPageController != null && this.reportPageController.Visible)
					this.reportPageController.Visible = false;
				if (this.summaryController != null && this.summaryController.Visible)
					this.summaryController.Visible = false;
				if (this.scheduleForm != null && this.scheduleForm.Visible)
					this.scheduleForm.Visible = false;
				if (this.summaryView != null && this.summaryView.Visible)
					this.summaryView.Visible = false;
				if (this.shiftReportForm != null && this.shiftReportForm.Visible)
					this.shiftReportForm.Visible = false;
				if (this.tablePanel != null && this.tablePanel.Visible)
					this.tablePanel.Visible = false;
				if (this.timesheetReportForm != null && this.timesheetReportForm.Visible)
					this.timesheetReportForm.Visible = false;
				if (this.shiftSummaryForm == null)
				{
					// Shift summary, case 6 in both maps, wired like the others.
					this.shiftSummaryForm = new ShiftSummaryForm();
					this.shiftSummaryForm.AddSectionLoad(new ReportBase.SectionLoadHandler(this.DisableReportButtons));
					this.shiftSummaryForm.AddFinished(new ReportBase.FinishedHandler(this.EnableReportButtons));
					this.shiftSummaryForm.AddFailed(new ReportBase.FailedHandler(this.OnPageFailed));
					this.shiftSummaryForm.AddError(new ReportBase.ErrorHandler(this.OnPageMessage));
					this.ShowPage(this.shiftSummaryForm);
				}
				else if (!this.shiftSummaryForm.Visible)
				{
					this.shiftSummaryForm.Visible = true;
				}
				break;
			case 7:
				if (this.listPanel != null && this.listPanel.Visible)
					this.listPanel.Visible = false;
				if (this.timesheetView != null && this.timesheetView.Visible)
					this.timesheetView.Visible = false;
				if (this.reportPageController != null && this.reportPageController.Visible)
					this.reportPageController.Visible = false;
				if (this.summaryController != null && this.summaryController.Visible)
					this.summaryController.Visible = false;
				if (this.scheduleForm != null && this.scheduleForm.Visible)
					this.scheduleForm.Visible = false;
				if (this.summaryView != null && this.summaryView.Visible)
					this.summaryView.Visible = false;
				if (this.shiftSummaryForm != null && this.shiftSummaryForm.Visible)
					this.shiftSummaryForm.Visible = false;
				if (this.tablePanel != null && this.tablePanel.Visible)
					this.tablePanel.Visible = false;
				if (this.timesheetReportForm != null && this.timesheetReportForm.Visible)
					this.timesheetReportForm.Visible = false;
				if (this.shiftReportForm == null)
				{
					// Shift report, case 7 in both maps.
					this.shiftReportForm = new ShiftReportForm();
					this.shiftReportForm.AddSectionLoad(new ReportBase.SectionLoadHandler(this.DisableReportButtons));
					this.shiftReportForm.AddFinished(new ReportBase.FinishedHandler(this.EnableReportButtons));
					this.shiftReportForm.AddFailed(new ReportBase.FailedHandler(this.OnPageFailed));
					this.shiftReportForm.AddError(new ReportBase.ErrorHandler(this.OnPageMessage));
					this.ShowPage(this.shiftReportForm);
				}
				else if (!this.shiftReportForm.Visible)
				{
					this.shiftReportForm.Visible = true;
				}
				break;
			case 8:
				if (this.listPanel != null && this.listPanel.Visible)
					this.listPanel.Visible = false;
				if (this.timesheetView != null && this.timesheetView.Visible)
					this.timesheetView.Visible = false;
				if (this.reportPageController != null && this.reportPageController.Visible)
					this.reportPageController.Visible = false;
				if (this.summaryController != null && this.summaryController.Visible)
					this.summaryController.Visible = false;
				if (this.scheduleForm != null && this.scheduleForm.Visible)
					this.scheduleForm.Visible = false;
				if (this.summaryView != null && this.summaryView.Visible)
					this.summaryView.Visible = false;
				if (this.shiftSummaryForm != null && this.shiftSummaryForm.Visible)
					this.shiftSummaryForm.Visible = false;
				if (this.shiftReportForm != null && this.shiftReportForm.Visible)
					this.shiftReportForm.Visible = false;
				if (this.timesheetReportForm != null && this.timesheetReportForm.Visible)
					this.timesheetReportForm.Visible = false;
				if (this.tablePanel == null)
				{
					// Table panel, case 8 in both maps.
					this.tablePanel = new TablePanel();
					this.tablePanel.AddSectionLoad(new ReportBase.SectionLoadHandler(this.DisableReportButtons));
					this.tablePanel.AddFinished(new ReportBase.FinishedHandler(this.EnableReportButtons));
					this.tablePanel.AddFailed(new ReportBase.FailedHandler(this.OnPageFailed));
					this.tablePanel.AddError(new ReportBase.ErrorHandler(this.OnPageMessage));
					this.ShowPage(this.tablePanel);
				}
				else if (!this.tablePanel.Visible)
				{
					this.tablePanel.Visible = true;
				}
				break;
			case 9:
				if (this.listPanel != null && this.listPanel.Visible)
					this.listPanel.Visible = false;
				if (this.timesheetView != null && this.timesheetView.Visible)
					this.timesheetView.Visible = false;
				if (this.reportPageController != null && this.reportPageController.Visible)
					this.reportPageController.Visible = false;
				if (this.summaryController != null && this.summaryController.Visible)
					this.summaryController.Visible = false;
				if (this.scheduleForm != null && this.scheduleForm.Visible)
					this.scheduleForm.Visible = false;
				if (this.summaryView != null && this.summaryView.Visible)
					this.summaryView.Visible = false;
				if (this.shiftSummaryForm != null && this.shiftSummaryForm.Visible)
					this.shiftSummaryForm.Visible = false;
				if (this.shiftReportForm != null && this.shiftReportForm.Visible)
					this.shiftReportForm.Visible = false;
				if (this.tablePanel != null && this.tablePanel.Visible)
					this.tablePanel.Visible = false;
				if (this.timesheetReportForm == null)
				{
					// Timesheet report, case 9 in both maps. It is the page whose form is passed
					// into its export, print and PDF jobs.
					this.timesheetReportForm = new TimesheetReportForm();
					this.timesheetReportForm.AddSectionLoad(new ReportBase.SectionLoadHandler(this.DisableReportButtons));
					this.timesheetReportForm.AddFinished(new ReportBase.FinishedHandler(this.EnableReportButtons));
					this.timesheetReportForm.AddFailed(new ReportBase.FailedHandler(this.OnPageFailed));
					this.timesheetReportForm.AddError(new ReportBase.ErrorHandler(this.OnPageMessage));
					this.ShowPage(this.timesheetReportForm);
				}
				else if (!this.timesheetReportForm.Visible)
				{
					this.timesheetReportForm.Visible = true;
				}
				break;
		}
	}

	/// <summary>
	/// Even a message shown as information locks the page.
	/// </summary>
	private void OnPageMessage(ReportBase page, string messageText)
	{
		// Locked before the box is shown, so the page cannot be used while the message is up or
		// after it closes.
		page.SetLocked(true);
		// The text comes from the page event, and the information icon is used whatever that text
		// says.
		MessageBoxHelper.Show(this, FormStartPosition.CenterParent, messageText, page.Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
	}

	/// <summary>
	/// A failure shows the page's access error text.
	/// </summary>
	private void OnPageFailed(ReportBase page)
	{
		// The text is the page's access error text, not one the event carries.
		page.SetLocked(true);
		// The page's caption titles the box, as in the other page messages.
		MessageBoxHelper.Show(this, FormStartPosition.CenterParent, page.GetAccessErrorText(), page.Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
	}

	private void HelpForm_FormClosed(object sender, FormClosedEventArgs e)
	{
		// Resetting the field is what lets PreviewButton_MouseUp create a new help window.
		this.helpForm = null;
	}

	/// <summary>
	/// A null table is reported first, which also covers contexts other than All and Selected. Only
	/// after that is the page asked whether it has data.
	/// </summary>
	private bool CheckExportData(DataTable data, ReportBase page)
	{
		// A context other than All or Selected leaves the table null, so it is reported here as no
		// data.
		if (data == null)
		{
			MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.Get(563526765), StringResources.Get(563552177), MessageBoxButtons.OK, MessageBoxIcon.Information);
			// False tells the caller to break out of its case. The message has already been shown.
			return false;
		}
		// The page decides whether it has data. A non-null table is not enough.
		if (!page.HasData())
		{
			MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.Get(563526696), StringResources.Get(563552177), MessageBoxButtons.OK, MessageBoxIcon.Information);
			return false;
		}
		// Only a non-null table on a page with data gets through.
		return true;
	}

	/// <summary>
	/// Same checks as CheckExportData with PDF wording. Its null-table message is also the one
	/// shown when nothing is selected.
	/// </summary>
	private bool CheckPdfData(DataTable data, ReportBase page)
	{
		// Same order as CheckExportData: the null table is checked first, then the page's data.
		if (data == null)
		{
			MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.Get(563526845), StringResources.Get(563552177), MessageBoxButtons.OK, MessageBoxIcon.Information);
			return false;
		}
		if (!page.HasData())
		{
			// The PDF no-data message, under the same shared caption.
			MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.Get(563527108), StringResources.Get(563552177), MessageBoxButtons.OK, MessageBoxIcon.Information);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Each call replaces the designer-made dialog with a new one and disposes it on exit. The
	/// filter and title set in InitializeComponent are therefore not used here, and afterwards the
	/// field refers to a disposed dialog. Cancelling leaves the worker unrun.
	/// </summary>
	private void SavePdf(string fileName, AsyncRecipientWorker worker)
	{
		// Assigning the using variable to the field replaces the earlier dialog on every call, and
		// the new one is disposed when the block ends.
		using (this.saveFileDialog1 = new SaveFileDialog())
		{
			// The suggested name built by the caller is placed in the dialog's file name box.
			this.saveFileDialog1.FileName = fileName;
			this.saveFileDialog1.Title = StringResources.Get(563527032);
			this.saveFileDialog1.DefaultExt = StringResources.Get(563544858);
			this.saveFileDialog1.Filter = StringResources.Get(563544832);
			// Blocks until the user closes the dialog. Only OK goes on to the worker.
			if (this.saveFileDialog1.ShowDialog(this) == DialogResult.OK)
			{
				// Read before the using block ends, while the dialog still exists.
				string text = this.saveFileDialog1.FileName;
				// The chosen path goes to the worker. Start, progress, completion and result
				// messages arrive through the handlers wired in CreateWorker.
				worker.Run(text);
			}
		}
	}

	private void ApplyConfiguration()
	{
		// The dialog gets this form and is only asked to Apply. ShowDialog is never called here.
		ConfigDialog dialog = new ConfigDialog(this);
		dialog.Apply();
	}

	/// <summary>
	/// Uses the selected item's name; the callers have already checked that a selection exists.
	/// </summary>
	private void RunExport(MonthlyPrinterBase job)
	{
		// A new handler is attached to each job, and ShowMessage picks the icon from the job's
		// severity.
		job.AddErrorHandler(new ErrorHandler2(this.ShowMessage));
		// The selected item's name is passed, not the page caption.
		job.Export(this.mainMenuStrip1.GetSelected().Name);
	}

	/// <summary>
	/// The error handler is attached per job, since each job is a new object.
	/// </summary>
	private void RunPrint(MonthlyPrinterBase job, bool mes)
	{
		// Attached the same way as in RunExport, so print errors use the same box.
		job.AddErrorHandler(new ErrorHandler2(this.ShowMessage));
		// The flag the callers give is passed straight to Print. Every caller in this file passes
		// false.
		job.Print(this.mainMenuStrip1.GetSelected().Name, mes);
	}

	/// <summary>
	/// Result messages from the worker go to ShowWorkerMessage. Start, progress and completion are
	/// relayed to this form's own subscribers.
	/// </summary>
	private AsyncRecipientWorker CreateWorker(PdfReportBase report)
	{
		// The worker wraps the PDF model. One worker is made per click.
		AsyncRecipientWorker worker = new AsyncRecipientWorker(report);
		// Start reaches AddReset subscribers through OnWorkerStarted.
		worker.AddStartedHandler(new AsyncRecipientWorker.StartedHandler(this.OnWorkerStarted));
		// Progress values reach AddValueChanged subscribers through OnWorkerProgress.
		worker.AddProgressHandler(new AsyncRecipientWorker.ProgressHandler(this.OnWorkerProgress));
		// Completion reaches AddFinished subscribers through OnWorkerCompleted.
		worker.AddCompletedHandler(new AsyncRecipientWorker.CompletedHandler(this.OnWorkerCompleted));
		// Result messages always use the error icon, whatever severity they carry.
		worker.AddResultHandler(new ErrorHandler2(this.ShowWorkerMessage));
		return worker;
	}
}
