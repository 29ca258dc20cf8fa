/*
 * A dialog where the user picks a chart, a year and either one month or the whole year, then
 * builds calendar pages and notifies subscribers. On load, two dataset tables are filled through
 * adapters on connections from EmployeeDataAccess, and choosing a different year refills the
 * report table. Generating clears the twelve month slots and fills them one after another or in
 * parallel, with one page per name returned for each month. It then raises the completed event,
 * whose arguments read the selections and pages back from the form.
 */
using Grafik;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Grafik.DSGrafikTableAdapters;

internal partial class CalendarPrintForm : Form
{
    /// <summary>
    /// Delegate chain changed only through AddCompleted and RemoveCompleted, and invoked by
    /// OnGenerateClick after the pages are built.
    /// </summary>
    private CalendarEventHandler completedHandler;
    
    /// <summary>
    /// Year whose rows are currently in the report table; OnYearSelectedIndexChanged compares
    /// against it so picking the same year does not refill.
    /// </summary>
    private short redanaKorisnika;
    
    /// <summary>
    /// Non-null while the info dialog is open; OnInfoDialogClosed resets it, so at most one dialog
    /// exists per form.
    /// </summary>
    protected PreviewForm infoDialog;
    
    private System.ComponentModel.IContainer komponente;
    
    private System.Windows.Forms.Button posaljiDugme;
    
    private System.Windows.Forms.Label godinaLabela;
    
    protected System.Windows.Forms.ComboBox chartComboBox;
    
    private GroupPanel grupaRadio;
    
    private System.Windows.Forms.RadioButton mesec;
    
    private System.Windows.Forms.RadioButton godina;
    
    private System.Windows.Forms.ComboBox vrednostiZaPrikaz;
    
    private Grafik.DSGrafik dSGrafik;
    
    private System.Windows.Forms.BindingSource bindingSourceVrGodine;
    
    private DataAdapterHost unosRadnogVremena;
    
    private System.Windows.Forms.ComboBox mesecPrikaza;
    
    private System.Windows.Forms.BindingSource bindingSourceVrZaPrikaz;
    
    private YearTableAdapter radnoVremePrikaz;
    
    private System.Windows.Forms.Button exportToHTMLDugme;
  
    /// <summary>
    /// Twelve month slots, where slot month-1 holds that month's pages; a slot stays null when
    /// nothing was loaded for it.
    /// </summary>
    private CalendarPage[][] sati = new CalendarPage[12][];
    
    protected System.Windows.Forms.Button generateButton;
    
    public CalendarPrintForm()
    {
   InitializeComponent();
   unosRadnogVremena.Connection = EmployeeDataAccess.GetConnection();
   radnoVremePrikaz.Connection = EmployeeDataAccess.GetConnection();
    }
    
    #region  Radne Metode 
    /// <summary>
    /// Lock-free subscribe: if another thread swaps the field between the read and the exchange,
    /// the returned value differs from previous and the combine is retried on the newer chain.
    /// </summary>
    public void AddCompleted(CalendarPrintForm.CalendarEventHandler handler)
    {
   CalendarEventHandler current = completedHandler;
   CalendarEventHandler previous;
   do
   {
    previous = current;
    CalendarEventHandler combined = (CalendarEventHandler)System.Delegate.Combine(previous, handler);
	current = System.Threading.Interlocked.CompareExchange<CalendarEventHandler>(ref completedHandler, combined, previous);
   }
   while (current != previous);
    }
    
    /// <summary>
    /// Same retry loop as AddCompleted, using Delegate.Remove instead of Combine.
    /// </summary>
    public void RemoveCompleted(CalendarPrintForm.CalendarEventHandler handler)
    {
   CalendarEventHandler current = completedHandler;
   CalendarEventHandler previous;
   do
   {
    previous = current;
    CalendarEventHandler remaining = (CalendarEventHandler)System.Delegate.Remove(previous, handler);
	current = System.Threading.Interlocked.CompareExchange<CalendarEventHandler>(ref completedHandler, remaining, previous);
   }
   while (current != previous);
    }
    
    public ushort GetSelectedYear()
    {
   // The selected value is unboxed as short first, because unboxing needs the exact boxed type,
   // and only then converted to ushort.
   return (ushort)(short)this.vrednostiZaPrikaz.SelectedValue;
    }
    
    public byte GetSelectedMonth()
    {
   // The month list is zero-based, so index 0 gives month 1 and index 11 gives month 12.
   return (byte)(this.mesecPrikaza.SelectedIndex + 1);
    }
    
    public string GetChartTitle()
    {
   return chartComboBox.Text;
    }
    
    public bool IsWholeYearSelected()
    {
   if (this.godina.Checked)
   {
    return true;
   }
   return false;
    }
    
    public void SetStatusText(string text)
    {
   this.godinaLabela.Text = text;
    }
    
    public void SetBusy(bool busy)
    {
   if (busy)
   {
    this.mesec.Checked = true;
    this.grupaRadio.Enabled = false;
   }
   else
   {
    this.grupaRadio.Enabled = true;
   }
    }
    
    public CalendarPage[][] GetMonthlyPages()
    {
   return sati;
    }
    
    public CalendarPage[] GetPagesForMonth(byte month)
    {
   // Expects a month from 1 to 12; month 3 reads slot 2.
   return sati[month - 1];
    }
    
    public void SetStatusMessage(string text)
    {
   this.godinaLabela.Text = text;
    }
    
    public void SelectWholeYear()
    {
   this.godina.Checked = true;
   grupaRadio.Enabled = false;
    }
    
    public void SelectSingleMonth()
    {
   this.mesec.Checked = true;
   grupaRadio.Enabled = false;
    }
    
    protected virtual void ShowInfoDialog()
    {
   if (infoDialog == null)
   {
    // The dialog is modeless and shown with this form as owner, so the user can keep working while
    // it is open.
    infoDialog = new PreviewForm(this.Text, UiResources.TextResource24(), new System.Drawing.Size(410, 215), PreviewForm.PreviewMode.MODELESS);
    infoDialog.FormClosed += new System.Windows.Forms.FormClosedEventHandler(OnInfoDialogClosed);
    infoDialog.Show(this);
   }
    }
    
    private void OnFormLoad(object sender, System.EventArgs e)
    {
   this.BackColor = Grafik.Properties.Settings.Default.BackColor;
   
   mesecPrikaza.BackColor = Grafik.Properties.Settings.Default.BackColorControl;
   chartComboBox.BackColor = Grafik.Properties.Settings.Default.BackColorControl;
   vrednostiZaPrikaz.BackColor = Grafik.Properties.Settings.Default.BackColorControl;
   
   Clock.Start();
   // The adapter clears its table before filling, so each load replaces the previous rows.
   this.unosRadnogVremena.Fill(this.dSGrafik.ROK);
   this.redanaKorisnika = (short)Clock.GetNow().Year;
   // The field is set before the combo text, so any selection change raised here finds the year
   // equal to the field and does not refill a second time.
   this.vrednostiZaPrikaz.Text = this.redanaKorisnika.ToString();
   if (this.redanaKorisnika != 0)
   {
    this.radnoVremePrikaz.Fill(this.dSGrafik.GetReportTable(), new short?(this.redanaKorisnika));
   }
   this.mesecPrikaza.SelectedIndex = Clock.GetNow().Month - 1;
   // Generate stays disabled when either the chart list or the year list is empty, because there
   // would be nothing to build from.
   if (this.chartComboBox.Items.Count == 0)
   {
    this.generateButton.Enabled = false;
   }
   if (this.vrednostiZaPrikaz.Items.Count == 0)
   {
    this.generateButton.Enabled = false;
   }
    }
    
    private void OnRadioCheckedChanged(object sender, System.EventArgs e)
    {
   System.Windows.Forms.RadioButton radio = (System.Windows.Forms.RadioButton)sender;
   // The names compared are the ones InitializeComponent gives to godina and mesec: choosing
   // godina disables the month list and choosing mesec enables it.
   if (radio.Name == StringResources.esp(563518387) && radio.Checked)
   {
    this.mesecPrikaza.Enabled = false;
    return;
   }
   if (radio.Name != StringResources.esp(563518374) || !radio.Checked)
   {
    return;
   }
   this.mesecPrikaza.Enabled = true;
    }
    
    private void OnYearSelectedIndexChanged(object sender, System.EventArgs e)
    {
   if (this.vrednostiZaPrikaz.SelectedIndex > -1 && (short)this.vrednostiZaPrikaz.SelectedValue != this.redanaKorisnika)
   {
    this.SetWaiting(true);
    // Refills the report table for the chosen year before the field is updated; the generate
    // button is re-enabled only when charts exist.
    this.radnoVremePrikaz.Fill(this.dSGrafik.GetReportTable(), new short?(System.Convert.ToInt16(this.vrednostiZaPrikaz.Text)));
    this.redanaKorisnika = (short)this.vrednostiZaPrikaz.SelectedValue;
    this.generateButton.Enabled = this.chartComboBox.Items.Count > 0;
    this.SetWaiting(false);
   }
    }
    
    private void OnGenerateClick(object sender, System.EventArgs e)
    {
   this.SetWaiting(true);
   this.BuildPages();
   if (this.completedHandler != null)
   {
    // The arguments hold a reference to this form, so handlers read the current selections and the
    // freshly built pages.
    this.completedHandler(this, new CalendarPrintForm.CalendarEventArgs(this));
   }
   this.SetWaiting(false);
    }
    
    private void OnInfoClick(object sender, System.EventArgs e)
    {
   this.ShowInfoDialog();
    }
    
    protected void OnInfoDialogClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
    {
   infoDialog = null;
    }
    
    private void LoadAllMonths()
    {
   for (byte b = 1; b < 13; b++)  
   {
    CalendarPage[] array = this.LoadMonth(this.GetChartTitle(), (short)this.GetSelectedYear(), b);
    if (array != null)
    {
     // Slots whose month returned null keep the null that ClearPages left.
     this.sati[(int)(b - 1)] = array;
    }
   }
    }
    
    private void LoadAllMonthsParallel()
    {
   var str = this.GetChartTitle();
   CalendarPrintForm.PageBuildState state = new CalendarPrintForm.PageBuildState();
   state.Owner = this;
   state.ChartTitle = str;
   state.Year = (short)GetSelectedYear();
   // Runs months 1 to 12 concurrently; each iteration writes only its own slot, so no two
   // iterations share an index.
   System.Threading.Tasks.Parallel.For(1, 13, state.LoadMonth);
    }
    
    private void BuildPages()
    {
   // Clearing first keeps pages from an earlier run out of months that this run does not fill.
   this.ClearPages();
   if (this.IsWholeYearSelected())
   {
    // Either setting switches the whole-year build to the parallel path; otherwise months load in
    // order.
    if (SettingsStore.GetNotify() || SettingsStore.GetCompact())
    {
     this.LoadAllMonthsParallel();
     return;
    }
    this.LoadAllMonths();
    return;
   }
   else
   {
    CalendarPage[] array = this.LoadMonth(this.GetChartTitle(), (short)this.GetSelectedYear(), this.GetSelectedMonth());
    if (array != null)
    {
     // The month index matches the slot, because GetSelectedMonth is that index plus one.
     this.sati[this.mesecPrikaza.SelectedIndex] = array;
    }
    return;
   }
    }
    
    private void ClearPages()
    {
   for (int i = 0; i < 12; i++)
   {
    this.sati[i] = null;
   }
    }
    
    private CalendarPage[] LoadMonth(string chartTitle, short year, byte month)
    {
   List<string> list;
   string text;
   
   // On failure, shows the returned error text and returns null, so the caller leaves that month's
   // slot empty.
   if (!EmployeeDataAccess.LoadMonthEmployees(chartTitle, year, month, out list, out text))
   {
    MessageBoxHelper.Show(this, FormStartPosition.CenterParent, text, StringResources.esp(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
    return null;
   }
   if (list != null && list.Count > 0)
   {
    CalendarPage[] array = new CalendarPage[list.Count];
    int num = list.Count;
    for (int i = 0; i < num; i++)
    {
     // One page per returned name, in list order; three names give three pages.
     array[i] = new CalendarPage(list[i], year, month);  
    }
    return array;
   }
   
   return null;
    }
    
    private void SetWaiting(bool busy)
    {
   bool enabled = !busy;
   
   this.chartComboBox.Enabled = enabled;
   
   this.vrednostiZaPrikaz.Enabled = enabled;
   if (busy)
   {
    this.generateButton.Enabled = !busy;
   }
   else if (this.chartComboBox.Items.Count > 0)
   {
    this.generateButton.Enabled = !busy;
   }

   if (busy)
   {
    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
    return;
   }
   this.Cursor = System.Windows.Forms.Cursors.Default;
    }
    #endregion
    
    protected override void Dispose(bool disposing)
    {
   if (disposing)
   {
    if(komponente != null)
    {
    komponente.Dispose();
    }
   }
   base.Dispose(disposing);
    }
    
    /// <summary>
    /// Designer layout: godina starts checked and the month list starts disabled, which matches the
    /// state OnRadioCheckedChanged keeps; the control events are wired to the handlers above.
    /// </summary>
    private void InitializeComponent()
    {
   this.komponente = new System.ComponentModel.Container();
   this.posaljiDugme = new System.Windows.Forms.Button();
   this.generateButton = new System.Windows.Forms.Button();
   this.godinaLabela = new System.Windows.Forms.Label();
   this.chartComboBox = new System.Windows.Forms.ComboBox();
   this.bindingSourceVrGodine = new System.Windows.Forms.BindingSource(this.komponente);
   this.dSGrafik = new Grafik.DSGrafik();
   this.mesecPrikaza = new System.Windows.Forms.ComboBox();
   this.grupaRadio = new GroupPanel();
   this.mesec = new System.Windows.Forms.RadioButton();
   this.godina = new System.Windows.Forms.RadioButton();
   this.vrednostiZaPrikaz = new System.Windows.Forms.ComboBox();
   this.bindingSourceVrZaPrikaz = new System.Windows.Forms.BindingSource(this.komponente);
   this.unosRadnogVremena = new DataAdapterHost();
   this.radnoVremePrikaz = new YearTableAdapter();
   this.exportToHTMLDugme = new System.Windows.Forms.Button();
   ((System.ComponentModel.ISupportInitialize)this.bindingSourceVrGodine).BeginInit();
   ((System.ComponentModel.ISupportInitialize)this.dSGrafik).BeginInit();
   this.grupaRadio.SuspendLayout();
   ((System.ComponentModel.ISupportInitialize)this.bindingSourceVrZaPrikaz).BeginInit();
   base.SuspendLayout();
   this.posaljiDugme.DialogResult = System.Windows.Forms.DialogResult.Cancel;
   this.posaljiDugme.Location = new System.Drawing.Point(205, 222);
   this.posaljiDugme.Name = StringResources.esp(563570589);
   this.posaljiDugme.Size = new System.Drawing.Size(75, 23);
   this.posaljiDugme.TabIndex = 1;
   this.posaljiDugme.Text = StringResources.esp(563552465);
   this.posaljiDugme.UseVisualStyleBackColor = true;
   this.generateButton.Location = new System.Drawing.Point(124, 222);
   this.generateButton.Name = StringResources.esp(563547329);
   this.generateButton.Size = new System.Drawing.Size(75, 23);
   this.generateButton.TabIndex = 0;
   this.generateButton.Text = StringResources.esp(563570978);
   this.generateButton.UseVisualStyleBackColor = true;
   this.generateButton.Click += new System.EventHandler(OnGenerateClick);
   this.godinaLabela.AutoSize = true;
   this.godinaLabela.Location = new System.Drawing.Point(18, 9);
   this.godinaLabela.Name = StringResources.esp(563571336);
   this.godinaLabela.Size = new System.Drawing.Size(256, 13);
   this.godinaLabela.TabIndex = 6;
   this.godinaLabela.Text = StringResources.esp(563518376);
   this.chartComboBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
   this.chartComboBox.DataSource = this.bindingSourceVrGodine;
   this.chartComboBox.DisplayMember = StringResources.esp(563580076);
   this.chartComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
   this.chartComboBox.Font = new System.Drawing.Font(StringResources.esp(563569743), 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
   this.chartComboBox.FormattingEnabled = true;
   this.chartComboBox.Location = new System.Drawing.Point(39, 99);
   this.chartComboBox.MaxDropDownItems = 36;
   this.chartComboBox.Name = StringResources.esp(563525476);
   this.chartComboBox.Size = new System.Drawing.Size(214, 21);
   this.chartComboBox.TabIndex = 91;
   this.chartComboBox.ValueMember = StringResources.esp(563580076);
   this.bindingSourceVrGodine.DataMember = StringResources.esp(563503586);
   this.bindingSourceVrGodine.DataSource = this.dSGrafik;
   this.dSGrafik.DataSetName = StringResources.esp(563509647);
   this.dSGrafik.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
   this.mesecPrikaza.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
   this.mesecPrikaza.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
   this.mesecPrikaza.Enabled = false;
   this.mesecPrikaza.Font = new System.Drawing.Font(StringResources.esp(563569743), 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
   this.mesecPrikaza.FormattingEnabled = true;
   this.mesecPrikaza.Items.AddRange(new  object[]
   {
    StringResources.esp(563525198),
    StringResources.esp(563525177),
    StringResources.esp(563525166),
    StringResources.esp(563525137),
    StringResources.esp(563525130),
    StringResources.esp(563525616),
    StringResources.esp(563525601),
    StringResources.esp(563525588),
    StringResources.esp(563525581),
    StringResources.esp(563548001),
    StringResources.esp(563525542),
    StringResources.esp(563525527)
   });
   this.mesecPrikaza.Location = new System.Drawing.Point(61, 126);
   this.mesecPrikaza.MaxDropDownItems = 12;
   this.mesecPrikaza.Name = StringResources.esp(563525504);
   this.mesecPrikaza.Size = new System.Drawing.Size(170, 21);
   this.mesecPrikaza.TabIndex = 92;
   this.grupaRadio.Controls.Add(this.mesec);
   this.grupaRadio.Controls.Add(this.godina);
   this.grupaRadio.Location = new System.Drawing.Point(43, 34);
   this.grupaRadio.Name = StringResources.esp(563525280);
   this.grupaRadio.Size = new System.Drawing.Size(206, 45);
   this.grupaRadio.TabIndex = 94;
   this.grupaRadio.TabStop = false;
   this.grupaRadio.Text = StringResources.esp(563518269);
   this.mesec.AutoSize = true;
   this.mesec.Location = new System.Drawing.Point(133, 19);
   this.mesec.Name = StringResources.esp(563518374);
   this.mesec.Size = new System.Drawing.Size(67, 17);
   this.mesec.TabIndex = 1;
   this.mesec.Text = StringResources.esp(563518230);
   this.mesec.UseVisualStyleBackColor = true;
   this.mesec.CheckedChanged += new System.EventHandler(OnRadioCheckedChanged);
   this.godina.AutoSize = true;
   this.godina.Checked = true;
   this.godina.Location = new System.Drawing.Point(22, 19);
   this.godina.Name = StringResources.esp(563518387);
   this.godina.Size = new System.Drawing.Size(51, 17);
   this.godina.TabIndex = 0;
   this.godina.TabStop = true;
   this.godina.Text = StringResources.esp(563518223);
   this.godina.UseVisualStyleBackColor = true;
   this.godina.CheckedChanged += new System.EventHandler(OnRadioCheckedChanged);
   this.vrednostiZaPrikaz.DataSource = this.bindingSourceVrZaPrikaz;
   this.vrednostiZaPrikaz.DisplayMember = StringResources.esp(563581393);
   this.vrednostiZaPrikaz.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
   this.vrednostiZaPrikaz.FormattingEnabled = true;
   this.vrednostiZaPrikaz.Location = new System.Drawing.Point(87, 153);
   this.vrednostiZaPrikaz.MaxDropDownItems = 16;
   this.vrednostiZaPrikaz.Name = StringResources.esp(563525458);
   this.vrednostiZaPrikaz.Size = new System.Drawing.Size(121, 21);
   this.vrednostiZaPrikaz.TabIndex = 95;
   this.vrednostiZaPrikaz.ValueMember = StringResources.esp(563581393);
   this.vrednostiZaPrikaz.SelectedIndexChanged += new System.EventHandler(OnYearSelectedIndexChanged);
   this.bindingSourceVrZaPrikaz.DataMember = StringResources.esp(563579110);
   this.bindingSourceVrZaPrikaz.DataSource = this.dSGrafik;
   this.unosRadnogVremena.ClearBeforeFill = true;
   this.radnoVremePrikaz.ClearBeforeFill = true;
   this.exportToHTMLDugme.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
   this.exportToHTMLDugme.Location = new System.Drawing.Point(12, 210);
   this.exportToHTMLDugme.Name = StringResources.esp(563570638);
   this.exportToHTMLDugme.Size = new System.Drawing.Size(40, 35);
   this.exportToHTMLDugme.TabIndex = 96;
   this.exportToHTMLDugme.Text = StringResources.esp(563570608);
   this.exportToHTMLDugme.UseVisualStyleBackColor = true;
   this.exportToHTMLDugme.Click += new System.EventHandler(OnInfoClick);
   base.AcceptButton = this.generateButton;
   this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   base.CancelButton = this.posaljiDugme;
   base.ClientSize = new System.Drawing.Size(292, 257);
   base.Controls.Add(this.exportToHTMLDugme);
   base.Controls.Add(this.vrednostiZaPrikaz);
   base.Controls.Add(this.grupaRadio);
   base.Controls.Add(this.mesecPrikaza);
   base.Controls.Add(this.chartComboBox);
   base.Controls.Add(this.godinaLabela);
   base.Controls.Add(this.generateButton);
   base.Controls.Add(this.posaljiDugme);
   base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
   base.MaximizeBox = false;
   base.MinimizeBox = false;
   base.Name = StringResources.esp(563438836);
   base.ShowIcon = false;
   base.ShowInTaskbar = false;
   base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
   this.Text = StringResources.esp(563438818);
   base.Load += new System.EventHandler(OnFormLoad);
   ((System.ComponentModel.ISupportInitialize)this.bindingSourceVrGodine).EndInit();
   ((System.ComponentModel.ISupportInitialize)this.dSGrafik).EndInit();
   this.grupaRadio.ResumeLayout(false);
   this.grupaRadio.PerformLayout();
   ((System.ComponentModel.ISupportInitialize)this.bindingSourceVrZaPrikaz).EndInit();
   base.ResumeLayout(false);
   base.PerformLayout();
    }
    
    private sealed partial class PageBuildState
    {
     public string ChartTitle;
     
     public short Year;
     
     public CalendarPrintForm Owner;

     /// <summary>
     /// One iteration of the parallel load: the pages of the month (1 to 12) into the owner.
     /// </summary>
     public void LoadMonth(int month)
     {
      // Stores the result even when it is null, which matches the cleared state.
      Owner.sati[month - 1] = Owner.LoadMonth(ChartTitle, Year, (byte)month);
     }
    }
    
    /// <summary>
    /// Holds no snapshot: each getter asks the owning form, so values reflect the form at the time
    /// of the call.
    /// </summary>
    public sealed class CalendarEventArgs : System.EventArgs
    {
     private CalendarPrintForm owner;
     
     public CalendarEventArgs(CalendarPrintForm form)
     {
      this.owner = form;
     }

     /// <summary>
     /// Returns the same chart title as GetName.
     /// </summary>
     public string GetRosterName()
     {
      return owner.GetChartTitle();
     }

     public string GetName()
     {
      return owner.GetChartTitle();
     }

     public ushort GetYear()
     {
      return owner.GetSelectedYear();
     }

     public byte GetMonth()
     {
      return owner.GetSelectedMonth();
     }

     public bool IsWholeYear()
     {
      return owner.IsWholeYearSelected();
     }

     public CalendarPage[] GetPagesForMonth(byte month)
     {
      return owner.GetPagesForMonth(month);
     }
    }
    
    public delegate void CalendarEventHandler(CalendarPrintForm sender, CalendarPrintForm.CalendarEventArgs e);
}
