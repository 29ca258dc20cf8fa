/*
 * Shows a scrollable grid for one dataset and offers a menu to print its tables, print the grid,
 * or export it as a PDF. The constructor builds the controls first, then stores the dataset number
 * and id, then creates the grid from them, and only then turns on saving of the window layout. The
 * PDF export runs a save dialog, hands the chosen path to an AsyncRecipientWorker over a
 * CalendarReportRenderer, and lets the worker's callbacks drive the progress bar and show
 * messages. The form's position and size go to WindowLayouts whenever the window is moved or
 * resized after construction.
 */
using Grafik;
internal sealed class MainForm2 : System.Windows.Forms.Form
{
    // + Variables +

    // Dataset number
    private string datasetNumber;
    // Id dataset
    private int datasetId;
    // True to allow update of settings
    private bool allowSettingsUpdate;
    // Component grid
    private DocumentView2 grid;
    // Components container
    private System.ComponentModel.IContainer components = null;
    // Component bar
    private ExportProgressBar progressBar;
    // Component panel
    private System.Windows.Forms.Panel panel;
    // Component menu
    private System.Windows.Forms.MenuStrip menu;
    // Component menu print
    private System.Windows.Forms.ToolStripMenuItem printMenuItem;
    // Component menu print tables
    private System.Windows.Forms.ToolStripMenuItem printTablesMenuItem;
    // Component menu print grid
    private System.Windows.Forms.ToolStripMenuItem printGridMenuItem;
    // Component menu export pdf
    private System.Windows.Forms.ToolStripMenuItem exportPdfMenuItem;
    // Component save file dialog
    private System.Windows.Forms.SaveFileDialog saveFileDialog;

    // + Constructors +

    // Constructor
    public MainForm2(string tappno, int tappid)
    {
        // Initialize component

        InitializeComponent();

        // Process arguments
        datasetNumber = tappno;
        // Both values must be set before InitializeContent runs, because it passes them straight
        // to the DocumentView2 constructor.
        datasetId = tappid;

        // Initialize components
        InitializeContent();

        // Allow update of window settings
        allowSettingsUpdate = true;
    }

    // + Events on form load or dispose +

    // Load window
    private void OnFormLoad(object lksender, System.EventArgs lkargs)
    {
        // Assign form colors
        this.BackColor = Grafik.Properties.Settings.Default.BackColor;

        // Assign form icon
        Icon = UiResources.IconResource04();

        // Show configuration
        ShowConfigDialog();
    }

    // Location changed
    private void OnLocationChanged(object lksender, System.EventArgs lkargs)
    {
        // Location and size events raised while the constructor is still running arrive while this
        // flag is false, so only moves made after construction are stored.
        if (allowSettingsUpdate == true)
        {
            // Save position
            System.Drawing.Point location = ((System.Windows.Forms.Form)lksender).Location;
            // The sender is cast to Form, which holds because this handler is attached only to
            // this form's LocationChanged event.
            WindowLayouts.SearchLeft(location.X);
            WindowLayouts.SearchTop(location.Y);
        }
    }

    // Size changed
    private void OnSizeChanged(object lksender, System.EventArgs lkargs)
    {
        if (allowSettingsUpdate == true)
        {
            // Save position
            System.Drawing.Size size = ((System.Windows.Forms.Form)lksender).Size;
            // The outer Size, which includes the borders, is stored rather than ClientSize.
            WindowLayouts.SearchWidth(size.Width);
            WindowLayouts.SearchHeight(size.Height);
        }
    }

    // + Events from components +

    // Click print tables
    private void OnPrintTablesClick(object lksender, System.EventArgs lkargs)
    {
        // Set busy cursor
        this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

        // Print tables
        PrintController controller = new PrintController(grid);
        // Each click builds a new PrintController over the current grid. The wait cursor stays
        // until PrintTables returns.
        controller.PrintTables(string.Empty, false);

        // Reset normal cursor
        this.Cursor = System.Windows.Forms.Cursors.Default;
    }

    // Click print grid
    private void OnPrintGridClick(object lksender, System.EventArgs lkargs)
    {
        // Set busy cursor
        this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

        // Print grid
        PrintController controller = new PrintController(grid);
        // Works like the print-tables handler but calls PrintGrid on a fresh controller.
        controller.PrintGrid(string.Empty);

        // Reset normal cursor
        this.Cursor = System.Windows.Forms.Cursors.Default;
    }

    // Export to pdf
    private void OnExportPdfClick(object lksender, System.EventArgs lkargs)
    {
        // Define variables
        string fileName;
        string path;
        PdfSharp.PageSize pageSize;
        CalendarReportRenderer renderer;
        AsyncRecipientWorker worker;

        // Initialize file save dialog
        saveFileDialog = new System.Windows.Forms.SaveFileDialog();

        // Process save file dialog
        using (System.Windows.Forms.SaveFileDialog dialog = saveFileDialog)
        {
            // Compose default filename
            System.Text.StringBuilder nameBuilder = new System.Text.StringBuilder(128);
            // The default name is a resource prefix, an underscore, the dataset number, another
            // underscore and the id. For example, number "A7" and id 12 give prefix_A7_12.
            nameBuilder.Append(StringResources.Get(563549200));
            nameBuilder.Append('_');
            nameBuilder.Append(datasetNumber);
            nameBuilder.Append('_');
            nameBuilder.Append(datasetId.ToString());
            fileName = nameBuilder.ToString();

            // Set properties
            saveFileDialog.FileName = fileName;
            // The dialog in use is the new instance created above, so the title, extension and
            // filter set in InitializeComponent do not carry over and are set again here.
            saveFileDialog.Title = StringResources.Get(563430922);
            saveFileDialog.DefaultExt = StringResources.Get(563544858);
            saveFileDialog.Filter = StringResources.Get(563544832);

            // Show dialog
            if (saveFileDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                // Assign path
                path = saveFileDialog.FileName;

                // Create render properties
                pageSize = PdfSharp.PageSize.A4;

                // Initialize render
                renderer = new CalendarReportRenderer(grid, pageSize);

                // Render pdf
                worker = CreateWorker(renderer);
                // The page size is fixed at A4, and a Cancel result skips rendering altogether.
                // The dialog is disposed when the using block ends, after Run has been called.
                worker.Run(path);
            }
        }
    }

    // + Specific methods +

    // Show message box form
    private void ShowMessage(string lkmessage, MessageSeverity lkic)
    {
        System.Windows.Forms.MessageBoxIcon icon;
        // Error and Warning map to their own icons, and any other severity shows the Information
        // icon. The caption comes from a resource, and the box is centred on this form.
        switch (lkic)
        {
            case MessageSeverity.Error:
                icon = System.Windows.Forms.MessageBoxIcon.Error;
                break;
            case MessageSeverity.Warning:
                icon = System.Windows.Forms.MessageBoxIcon.Warning;
                break;
            default:
                icon = System.Windows.Forms.MessageBoxIcon.Information;
                break;
        }
        MessageBoxHelper.Show(this, System.Windows.Forms.FormStartPosition.CenterParent, lkmessage, StringResources.Get(563432666), System.Windows.Forms.MessageBoxButtons.OK, icon);
    }

    // Render pdf
    private AsyncRecipientWorker CreateWorker(PdfReportBase lkrender)
    {
        // Create render manager
        AsyncRecipientWorker worker = new AsyncRecipientWorker(lkrender);

        // Assign events
        worker.AddStartedHandler(new AsyncRecipientWorker.StartedHandler(OnWorkerStarted));
        // The started handler zeroes and shows the bar, the progress handler sets its value, the
        // completed handler hides it, and result messages go to ShowMessage.
        worker.AddProgressHandler(new AsyncRecipientWorker.ProgressHandler(OnWorkerProgress));
        worker.AddCompletedHandler(new AsyncRecipientWorker.CompletedHandler(OnWorkerCompleted));
        worker.AddResultHandler(new ErrorHandler2(ShowMessage));

        return worker;
    }

    // Start stage
    private void OnWorkerStarted()
    {
        // Configure process bar
        progressBar.SetValue(0);
        // The value is reset before the bar is shown, so neither a previous export's value nor the
        // 50 set in InitializeComponent ever appears.
        progressBar.Visible = true;
    }

    // Update stage
    private void OnWorkerProgress(AsyncRecipientWorker lkmanager, int lkstatus)
    {
        // Update progress bar
        progressBar.SetValue(lkstatus);
    }

    // Stop stage
    private void OnWorkerCompleted()
    {
        // Hide process bar
        progressBar.Visible = false;
    }

    // Initialize content
    private void InitializeContent()
    {
        // Initialize grid
        grid = new DocumentView2(datasetNumber, datasetId);

        // Initialize form controls
        this.SuspendLayout();

        // Configure grid
        grid.BackColor = System.Drawing.Color.White;
        grid.Font = new System.Drawing.Font(StringResources.Get(563558342), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        grid.Location = new System.Drawing.Point(4, 4);
        grid.Name = StringResources.Get(563432608);
        // The grid is sized to its own reported width and height. Because the panel has
        // AutoScroll, scrollbars appear whenever the grid is larger than the panel.
        grid.Size = new System.Drawing.Size(grid.GetGridWidth(), grid.GetGridHeight());
        grid.TabStop = true;
        grid.TabIndex = 0;

        // Display grid
        panel.Controls.Add(grid);
        // ResumeLayout(false) ends the suspension without forcing an immediate layout pass.
        this.ResumeLayout(false);
    }

    // Show configuration dialog
    private void ShowConfigDialog()
    {
        // Instance class
        ConfigDialog dialog = new ConfigDialog(this);

        // Show assistance
        dialog.Apply();
    }

    // + Constructors and destructors +

    // Dispose components
    protected override void Dispose(bool disposing)
    {
        // The components container is null unless something assigns it, so the check keeps
        // disposal from failing.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    // Initialize components
    private void InitializeComponent()
    {
        // Configure components
        panel = new System.Windows.Forms.Panel();
        menu = new System.Windows.Forms.MenuStrip();
        printMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        printTablesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        printGridMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        exportPdfMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        progressBar = new ExportProgressBar();
        saveFileDialog = new System.Windows.Forms.SaveFileDialog();

        // Initialize control
        menu.SuspendLayout();
        this.SuspendLayout();

        // Configure panel
        panel.AutoScroll = true;
        panel.AutoScrollMargin = new System.Drawing.Size(4, 4);
        panel.Dock = System.Windows.Forms.DockStyle.Fill;
        panel.Location = new System.Drawing.Point(0, 24);
        panel.Name = StringResources.Get(563429499);
        panel.Size = new System.Drawing.Size(652, 386);
        panel.TabIndex = 7;

        // Configure menu strip
        menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printMenuItem});
        menu.Location = new System.Drawing.Point(0, 0);
        menu.Name = StringResources.Get(563432600);
        menu.Size = new System.Drawing.Size(652, 24);
        menu.TabIndex = 8;
        menu.Text = StringResources.Get(563432572);

        // Configure print option
        printMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printTablesMenuItem,
            this.printGridMenuItem,
            this.exportPdfMenuItem});
        printMenuItem.Name = StringResources.Get(563432531);
        printMenuItem.Size = new System.Drawing.Size(120, 20);
        printMenuItem.Text = StringResources.Get(563432572);

        // Configure print tables
        printTablesMenuItem.Name = StringResources.Get(563431229);
        printTablesMenuItem.Size = new System.Drawing.Size(179, 22);
        printTablesMenuItem.Text = StringResources.Get(563431209);
        printTablesMenuItem.Click += new System.EventHandler(OnPrintTablesClick);

        // Configure print grid
        printGridMenuItem.Name = StringResources.Get(563429628);
        printGridMenuItem.Size = new System.Drawing.Size(179, 22);
        printGridMenuItem.Text = StringResources.Get(563429612);
        printGridMenuItem.Click += new System.EventHandler(OnPrintGridClick);

        // Configure export pdf
        exportPdfMenuItem.Name = StringResources.Get(563429595);
        exportPdfMenuItem.Size = new System.Drawing.Size(179, 22);
        exportPdfMenuItem.Text = StringResources.Get(563429576);
        exportPdfMenuItem.Click += new System.EventHandler(OnExportPdfClick);

        // Configure process bar
        progressBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        progressBar.SetCornerRadius(10);
        progressBar.BackColor = System.Drawing.Color.Coral;
        progressBar.SetBorderColor(System.Drawing.Color.Empty);
        progressBar.SetMinimum(0);
        progressBar.Font = new System.Drawing.Font(StringResources.Get(563569743), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        progressBar.ForeColor = System.Drawing.Color.White;
        progressBar.SetHighlightColor(System.Drawing.Color.Yellow);
        progressBar.SetSegmentSize(12);
        progressBar.Location = new System.Drawing.Point(452, 0);
        progressBar.Name = StringResources.Get(563547306);
        progressBar.SetBarColor(System.Drawing.Color.Green);
        progressBar.Size = new System.Drawing.Size(200, 22);
        progressBar.SetBorderWidth(1);
        progressBar.TabIndex = 6;
        progressBar.SetValue(50);
        progressBar.Visible = false;

        // Configure save file dialog
        saveFileDialog.DefaultExt = StringResources.Get(563544858);
        saveFileDialog.Filter = StringResources.Get(563527003);
        saveFileDialog.Title = StringResources.Get(563429468);

        // Configure form
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(652, 410);
        this.Controls.Add(panel);
        this.Controls.Add(progressBar);
        this.Controls.Add(menu);
        this.MainMenuStrip = menu;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(400, 300);
        this.Name = StringResources.Get(563432525);
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = StringResources.Get(563432492);
        this.Load += new System.EventHandler(OnFormLoad);
        this.LocationChanged += new System.EventHandler(OnLocationChanged);
        this.SizeChanged += new System.EventHandler(OnSizeChanged);
        menu.ResumeLayout(false);
        menu.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
