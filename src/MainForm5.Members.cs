/*
 * Builds the form's navigation entries and holds its shared state. The constructor subscribes to
 * the strip's selection change, adds four groups with ten named entries, then marks the layout
 * ready. Three callback lists are changed only through paired Add/Remove methods that swap the
 * field atomically. Two static dictionaries, each built on first use, map entry names to positions
 * in two different orders.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

internal sealed partial class MainForm5 : Form
{
	/// <summary>
	/// Multicast lists for the three callbacks; each is null until a handler is added and returns
	/// to null when the last one is removed.
	/// </summary>
	private MainForm5.ResetHandler resetHandler;
	private MainForm5.ValueChangedHandler valueChangedHandler;
	private MainForm5.CompletedHandler completedHandler;
	private ListPanel listPanel;
	private ReportPageController reportPageController;
	private SummaryController summaryController;
	private TimesheetView timesheetView;
	private ScheduleForm scheduleForm;
	private SummaryView summaryView;
	private ShiftSummaryForm shiftSummaryForm;
	private ShiftReportForm shiftReportForm;
	private TablePanel tablePanel;
	private TimesheetReportForm timesheetReportForm;
	private bool exportPressed;
	private bool printPressed;
	private bool copyPressed;
	private bool previewPressed;
	private bool collapsePressed;
	private PreviewForm helpForm;
	private bool layoutReady;
	private IContainer components;
	private PictureBox borderedPictureBox1;
	private PageStrip mainMenuStrip1;
	private ImageToolbar buttonCollection1;
	private SaveFileDialog saveFileDialog1;
	private Panel panel1Desktop;
	private static Dictionary<string, int> reportItemIndex;
	private static Dictionary<string, int> pageItemIndex;

	/// <summary>
	/// Entries are added as group, its items, next group; GetPageItemIndex numbers the items 0 to 9
	/// in this same order.
	/// </summary>
	public MainForm5()
	{
		this.InitializeComponent();
		this.mainMenuStrip1.SelectionChangedHandler += new PageStrip.SelectionHandler(this.PageStrip_SelectionChanged);
		NavigationGroup group = new NavigationGroup();
		group.Text = StringResources.Get(563525376);
		this.mainMenuStrip1.AddItem(group);
		NavigationItem item = new NavigationItem();
		// The first three groups reuse the same three Text keys, so only Name tells their entries
		// apart, and Name is what both index dictionaries are keyed by.
		item.Text = StringResources.Get(563523835);
		item.Name = StringResources.Get(563523816);
		this.mainMenuStrip1.AddItem(item);
		item = new NavigationItem();
		item.Text = StringResources.Get(563550409);
		item.Name = StringResources.Get(563523800);
		this.mainMenuStrip1.AddItem(item);
		item = new NavigationItem();
		item.Text = StringResources.Get(563558790);
		item.Name = StringResources.Get(563523764);
		this.mainMenuStrip1.AddItem(item);
		group = new NavigationGroup();
		group.Text = StringResources.Get(563523759);
		this.mainMenuStrip1.AddItem(group);
		item = new NavigationItem();
		item.Text = StringResources.Get(563523835);
		item.Name = StringResources.Get(563523700);
		this.mainMenuStrip1.AddItem(item);
		item = new NavigationItem();
		item.Text = StringResources.Get(563550409);
		item.Name = StringResources.Get(563523667);
		this.mainMenuStrip1.AddItem(item);
		item = new NavigationItem();
		item.Text = StringResources.Get(563558790);
		item.Name = StringResources.Get(563523642);
		this.mainMenuStrip1.AddItem(item);
		group = new NavigationGroup();
		group.Text = StringResources.Get(563523599);
		this.mainMenuStrip1.AddItem(group);
		item = new NavigationItem();
		item.Text = StringResources.Get(563523835);
		item.Name = StringResources.Get(563524089);
		this.mainMenuStrip1.AddItem(item);
		item = new NavigationItem();
		item.Text = StringResources.Get(563550409);
		item.Name = StringResources.Get(563524054);
		this.mainMenuStrip1.AddItem(item);
		item = new NavigationItem();
		item.Text = StringResources.Get(563558790);
		item.Name = StringResources.Get(563524047);
		this.mainMenuStrip1.AddItem(item);
		group = new NavigationGroup();
		group.Text = StringResources.Get(563524007);
		this.mainMenuStrip1.AddItem(group);
		item = new NavigationItem();
		item.Text = StringResources.Get(563593224);
		item.Name = StringResources.Get(563523998);
		this.mainMenuStrip1.AddItem(item);
		// Set last, after all ten entries exist. If adding an entry raises a selection change,
		// that handler runs while this is still false.
		this.layoutReady = true;
	}

	/// <summary>
	/// Lock-free add: build the combined list, then CompareExchange stores it only if the field
	/// still holds the list read at the start. If another thread changed the field meanwhile, the
	/// loop retries from the newer list. Combining with a null field yields just the new handler,
	/// and adding a handler twice lists it twice.
	/// </summary>
	public void AddReset(ResetHandler value)
	{
		ResetHandler current = this.resetHandler;
		ResetHandler previous;
		do
		{
			previous = current;
			ResetHandler combined = (ResetHandler) Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange(ref this.resetHandler, combined, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Delegate.Remove drops the last occurrence of the handler; removing one never added leaves
	/// the list unchanged.
	/// </summary>
	public void RemoveReset(ResetHandler value)
	{
		ResetHandler current = this.resetHandler;
		ResetHandler previous;
		do
		{
			previous = current;
			ResetHandler remaining = (ResetHandler) Delegate.Remove(previous, value);
			current = Interlocked.CompareExchange(ref this.resetHandler, remaining, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Same compare-and-swap loops as AddReset and RemoveReset; the completed-handler pair below
	/// works the same way on its own field.
	/// </summary>
	public void AddValueChanged(ValueChangedHandler value)
	{
		ValueChangedHandler current = this.valueChangedHandler;
		ValueChangedHandler previous;
		do
		{
			previous = current;
			ValueChangedHandler combined = (ValueChangedHandler) Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange(ref this.valueChangedHandler, combined, previous);
		}
		while (current != previous);
	}

	public void RemoveValueChanged(ValueChangedHandler value)
	{
		ValueChangedHandler current = this.valueChangedHandler;
		ValueChangedHandler previous;
		do
		{
			previous = current;
			ValueChangedHandler remaining = (ValueChangedHandler) Delegate.Remove(previous, value);
			current = Interlocked.CompareExchange(ref this.valueChangedHandler, remaining, previous);
		}
		while (current != previous);
	}

	public void AddCompleted(CompletedHandler value)
	{
		CompletedHandler current = this.completedHandler;
		CompletedHandler previous;
		do
		{
			previous = current;
			CompletedHandler combined = (CompletedHandler) Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange(ref this.completedHandler, combined, previous);
		}
		while (current != previous);
	}

	public void RemoveCompleted(CompletedHandler value)
	{
		CompletedHandler current = this.completedHandler;
		CompletedHandler previous;
		do
		{
			previous = current;
			CompletedHandler remaining = (CompletedHandler) Delegate.Remove(previous, value);
			current = Interlocked.CompareExchange(ref this.completedHandler, remaining, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Built on first call and cached. Unlike the page order, the first two groups are interleaved:
	/// group one's first entry is 0, group two's first is 1, group one's second is 2, up to 5.
	/// Group three's entries get 6 to 8 and the last group's entry gets 9.
	/// </summary>
	private static Dictionary<string, int> GetReportItemIndex()
	{
		if (reportItemIndex == null)
		{
			// Add throws if two keys give the same string, so the ten names must stay distinct.
			Dictionary<string, int> index = new Dictionary<string, int>(10);
			index.Add(StringResources.Get(563523816), 0);
			index.Add(StringResources.Get(563523700), 1);
			index.Add(StringResources.Get(563523800), 2);
			index.Add(StringResources.Get(563523667), 3);
			index.Add(StringResources.Get(563523764), 4);
			index.Add(StringResources.Get(563523642), 5);
			index.Add(StringResources.Get(563524089), 6);
			index.Add(StringResources.Get(563524054), 7);
			index.Add(StringResources.Get(563524047), 8);
			index.Add(StringResources.Get(563523998), 9);
			reportItemIndex = index;
		}
		return reportItemIndex;
	}

	/// <summary>
	/// Numbers the entries in the order the constructor adds them, skipping groups; cached like
	/// GetReportItemIndex.
	/// </summary>
	private static Dictionary<string, int> GetPageItemIndex()
	{
		if (pageItemIndex == null)
		{
			Dictionary<string, int> index = new Dictionary<string, int>(10);
			index.Add(StringResources.Get(563523816), 0);
			index.Add(StringResources.Get(563523800), 1);
			index.Add(StringResources.Get(563523764), 2);
			index.Add(StringResources.Get(563523700), 3);
			index.Add(StringResources.Get(563523667), 4);
			index.Add(StringResources.Get(563523642), 5);
			index.Add(StringResources.Get(563524089), 6);
			index.Add(StringResources.Get(563524054), 7);
			index.Add(StringResources.Get(563524047), 8);
			index.Add(StringResources.Get(563523998), 9);
			pageItemIndex = index;
		}
		return pageItemIndex;
	}
}
