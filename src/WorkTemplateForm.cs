/*
 * Lists the position-to-template assignments in a grid and lets the user add, edit or delete them,
 * saving each change through EmployeeDataAccess.SaveTemplateTable. Every handler casts the grid's
 * DataSource back to the DSGrafik.TemplateTable that LoadData bound, edits its rows, saves, and
 * then calls AcceptChanges only if the save succeeded. Before AcceptChanges clears the row states,
 * a TemplateChangesEventArgs snapshot is taken and passed to templateChanged subscribers. The edit
 * dialog's confirmed and cancelled events are forwarded to this form's own subscribers. Window
 * position and size are written to WindowLayouts once the constructor has finished.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Grafik;
using Grafik.Properties;

sealed partial class WorkTemplateForm : Form
{
 public WorkTemplateForm()
 {
  InitializeComponent();
  // Set only after InitializeComponent, so the size and location changes made while the controls
  // are being built are not written to WindowLayouts.
  trackLayout = true;
 }


 #region Zdarzenia klasy

 /// <summary>
 /// The handler receives a snapshot of the rows that were added, deleted or modified, taken before
 /// AcceptChanges resets their states.
 /// </summary>
 public delegate void TemplateChangedHandler(object sender,TemplateChangesEventArgs e);
 private TemplateChangedHandler templateChanged;
 /// <summary>
 /// The lock-free subscribe loop reads the field, combines the handler and publishes the result
 /// with CompareExchange. If another thread replaced the field in between, the exchange fails and
 /// the loop retries with the new value.
 /// </summary>
 public void AddTemplateChanged(TemplateChangedHandler handler)
 {
  TemplateChangedHandler current = templateChanged,previous;
  do
  {
   previous = current;
   TemplateChangedHandler combined = (TemplateChangedHandler) Delegate.Combine(previous,handler);
   current = Interlocked.CompareExchange<TemplateChangedHandler>(ref templateChanged,combined,previous);
  }while(current != previous);
 }

 /// <summary>
 /// Works like AddTemplateChanged, but uses Delegate.Remove. Removing a handler that was never
 /// added leaves the list as it was.
 /// </summary>
 public void RemoveTemplateChanged(TemplateChangedHandler handler)
 {
  TemplateChangedHandler current = templateChanged,previous;
  do
  {
   previous = current;
   TemplateChangedHandler reduced = (TemplateChangedHandler) Delegate.Remove(previous,handler);
   current = Interlocked.CompareExchange<TemplateChangedHandler>(ref templateChanged,reduced,previous);
  }while(current != previous);
 }

 /// <summary>
 /// Uses the same compare-and-retry pattern for the handlers that OnConfirmed forwards to.
 /// </summary>
 public void AddConfirmed(DataChangedHandler handler)
 {
  DataChangedHandler current = confirmed,previous;
  do
  {
   previous = current;
   DataChangedHandler combined = (DataChangedHandler) Delegate.Combine(previous,handler);
   current = Interlocked.CompareExchange<DataChangedHandler>(ref confirmed,combined,previous);
  }while(current != previous);
 }

 public void RemoveConfirmed(DataChangedHandler handler)
 {
  DataChangedHandler current = confirmed,previous;
  do
  {
   previous = current;
   DataChangedHandler reduced = (DataChangedHandler) Delegate.Remove(previous,handler);
   current = Interlocked.CompareExchange<DataChangedHandler>(ref confirmed,reduced,previous);
  }while(current != previous);
 }

 public void AddCancelled(DataChangedHandler handler)
 {
  DataChangedHandler current = cancelled,previous;
  do
  {
   previous = current;
   DataChangedHandler combined = (DataChangedHandler) Delegate.Combine(previous,handler);
   current = Interlocked.CompareExchange<DataChangedHandler>(ref cancelled,combined,previous);
  }while(current != previous);
 }

 public void RemoveCancelled(DataChangedHandler handler)
 {
  DataChangedHandler current = cancelled,previous;
  do
  {
   previous = current;
   DataChangedHandler reduced = (DataChangedHandler) Delegate.Remove(previous,handler);
   current = Interlocked.CompareExchange<DataChangedHandler>(ref cancelled,reduced,previous);
  }while(current != previous);
 }

 sealed public partial class TemplateChangesEventArgs : EventArgs
 {
  /// <summary>
  /// GetChanges returns null when no row has the requested state, which is why each set below is
  /// checked for null. Example: a modified row renamed from "A" to "B" adds "B" to renamedPositions
  /// and a pair with NewName "B" and OldName "A".
  /// </summary>
  public TemplateChangesEventArgs(DSGrafik.TemplateTable table)
  {
   addedPositions = new StringCollection();
   deletedPositions = new StringCollection();
   renamedPositions = new StringCollection();
   changedTemplates = new StringCollection();
   renamedPairs = new List<NamePair>();

   DSGrafik.TemplateTable added = (DSGrafik.TemplateTable)table.GetChanges(DataRowState.Added);
   DSGrafik.TemplateTable deleted = (DSGrafik.TemplateTable)table.GetChanges(DataRowState.Deleted);
   DSGrafik.TemplateTable modified = (DSGrafik.TemplateTable)table.GetChanges(DataRowState.Modified);
   if(added != null)
   {
    foreach(DSGrafik.STANOWISKO_SZABLON_PRACYRow row in added)
     addedPositions.Add(row.NAZWA_STANOWISKA);
   }
   if(deleted != null)
   {
    foreach(DSGrafik.STANOWISKO_SZABLON_PRACYRow row in deleted)
     deletedPositions.Add((string)row[0,DataRowVersion.Original]);
   }
   if(modified != null)
   {
    foreach(DSGrafik.STANOWISKO_SZABLON_PRACYRow row in modified)
    {
     string currentName = row.NAZWA_STANOWISKA;
     string originalName = (string)row[0,DataRowVersion.Original];
     if(!AreEqual(currentName,originalName))
     {
      renamedPositions.Add(row.NAZWA_STANOWISKA);
      renamedPairs.Add(new NamePair(currentName,originalName));
     }
     bool changed = false;
     long currentId = row.ID_SZABLONU;
     // Columns 0, 1, 3 and 4 are compared here. A change in any other column, such as
     // TYP_SZABLONU, is not reported in changedTemplates.
     long originalId = (long)row[4,DataRowVersion.Original];
     string currentTitle = row.NAZWA_SZABLONU;
     string originalTitle = (string)row[1,DataRowVersion.Original];
     string currentNote = row.OPIS_SZABLONU;
     string originalNote = (string)row[3,DataRowVersion.Original];
     if(!AreEqual(currentId,originalId) || !AreEqual(currentTitle,originalTitle) || !AreEqual(currentNote,originalNote))
      changed = true;
     if(changed)
      changedTemplates.Add(row.NAZWA_STANOWISKA);
    }
   }
   // Empty sets become null, so callers of the getters must check for null instead of testing
   // Count.
   if(addedPositions.Count == 0)
    addedPositions = null;
   if(deletedPositions.Count == 0)
    deletedPositions = null;
   if(renamedPositions.Count == 0)
    renamedPositions = null;
   if(changedTemplates.Count == 0)
    changedTemplates = null;
   if(renamedPairs.Count == 0)
    renamedPairs = null;
  }

  /// <summary>
  /// Returns null when the snapshot held no deleted rows.
  /// </summary>
  public StringCollection GetRemovedNames()
  {
   return deletedPositions;
  }

  public List<NamePair> GetRenamedEntries()
  {
   return renamedPairs;
  }

  /// <summary>
  /// object.Equals compares boxed longs by value and accepts null on either side.
  /// </summary>
  private static bool AreEqual(object current,object original)
  {
   return Equals(current,original);
  }

  private StringCollection deletedPositions;
  private StringCollection addedPositions;
  private StringCollection renamedPositions;
  private StringCollection changedTemplates;
  private List<NamePair> renamedPairs;

  public struct NamePair
  {
   public string NewName;
   public string OldName;

   public NamePair(string current,string original)
   {
    NewName = current;
    OldName = original;
   }
  }
 }

 /// <summary>
 /// Subscribers are invoked through OnConfirmed whenever an open edit dialog raises its confirmed
 /// event.
 /// </summary>
 private DataChangedHandler confirmed;
 private void OnFormLoad(object sender,EventArgs e)
 {
  BackColor = Settings.Default.BackColor;
  templatesGrid.BackgroundColor = Settings.Default.WorkColor;
  templatesGrid.ColumnHeadersDefaultCellStyle.BackColor = Settings.Default.BackColor2;
  templatesGrid.RowHeadersDefaultCellStyle.BackColor = Settings.Default.BackColor2;
  templatesGrid.AlternatingRowsDefaultCellStyle.BackColor = Settings.Default.BackColor;
  LoadData();
  // Clears the default selection after binding, so GridSelectionChanged leaves the edit and delete
  // buttons disabled until the user picks a row.
  templatesGrid.ClearSelection();
  ApplyLayout();
 }
 private DataChangedHandler cancelled;
 /// <summary>
 /// Stays false during InitializeComponent. FormLocationChanged and FormSizeChanged ignore events
 /// until it is set.
 /// </summary>
 private bool trackLayout;
 private void OnAddClick(object sender,EventArgs e)
 {
  DSGrafik.TemplateTable table = (DSGrafik.TemplateTable)templatesGrid.DataSource;
  EditTemplateDialog dialog = new EditTemplateDialog(table);
  try
  {
   // Dialog events are forwarded to this form's subscribers. Only the add dialog also shows a wait
   // cursor while it closes.
   dialog.AddConfirmed(new DataChangedHandler(OnConfirmed));
   dialog.AddCancelled(new DataChangedHandler(OnCancelled));
   dialog.FormClosing += OnDialogClosing;
   dialog.FormClosed += OnDialogClosed;
   DialogResult result;
   if((result = dialog.ShowDialog(this)) == DialogResult.OK)
   {
    // This runs before the new row is added. If a refreshed title or note differs, the existing
    // row becomes Modified, so it is also included in the snapshot and the save.
    RefreshTemplateDetails();
    Roster2 template = dialog.GetTemplate();
    DSGrafik.STANOWISKO_SZABLON_PRACYRow row = table.NewSTANOWISKO_SZABLON_PRACYRow();
    row.NAZWA_STANOWISKA = dialog.GetPositionName();
    row.NAZWA_SZABLONU = template.GetTitle();
    row.TYP_SZABLONU = template.GetScheduleLabel(template.Schedule);
    row.OPIS_SZABLONU = template.GetNote();
    row.ID_SZABLONU = template.Id;
    table.Rows.Add(row);
    // The snapshot is taken before saving and before AcceptChanges, because AcceptChanges clears
    // the Added state that GetChanges reads.
    WorkTemplateForm.TemplateChangesEventArgs args = new WorkTemplateForm.TemplateChangesEventArgs((DSGrafik.TemplateTable)templatesGrid.DataSource);
    string error = null;
    bool saved = false;
    try
    {
     saved = EmployeeDataAccess.SaveTemplateTable((DSGrafik.TemplateTable)templatesGrid.DataSource,out error);
    }
    catch(OdbcException ex)
    {
     // If an exception is caught, saved stays false, so the failure message below is also shown
     // and the changes stay pending in the table.
     MessageBoxHelper.Show(this,FormStartPosition.CenterParent,ex.Message,StringResources.Get(563432724),MessageBoxButtons.OK,MessageBoxIcon.Error);
     templatesGrid.Focus();
    }
    catch(SystemException ex)
    {
     MessageBoxHelper.Show(this,FormStartPosition.CenterParent,ex.Message,StringResources.Get(563432724),MessageBoxButtons.OK,MessageBoxIcon.Error);
     templatesGrid.Focus();
    }

    if(saved && templateChanged != null)
     templateChanged(this,args);
    if(saved)
     ((DSGrafik.TemplateTable)templatesGrid.DataSource).AcceptChanges();
    else
     MessageBoxHelper.Show(this,FormStartPosition.CenterParent,error,StringResources.Get(563574217),MessageBoxButtons.OK,MessageBoxIcon.Error);
    templatesGrid.ClearSelection();
    // Selects the last grid row and scrolls to it. After Rows.Add there is always at least one
    // row.
    templatesGrid.Rows[templatesGrid.Rows.Count - 1].Selected = true;
    templatesGrid.FirstDisplayedScrollingRowIndex = templatesGrid.Rows.Count - 1;
   }
   else
    RefreshTemplateDetails();
  }
  finally
  {
   ((IDisposable)dialog).Dispose();
  }
 }

 /// <summary>
 /// Forwards to this form's cancelled subscribers with the original sender and arguments.
 /// </summary>
 private void OnCancelled(object sender,DataEventArgs e)
 {
  if(cancelled != null)
   cancelled(sender,e);
 }

 private void OnConfirmed(object sender,DataEventArgs e)
 {
  if(confirmed != null)
   confirmed(sender,e);
 }

 private void OnDialogClosing(object sender,FormClosingEventArgs e)
 {
  // Paired with OnDialogClosed, which restores the default cursor once the dialog has closed.
  Cursor = Cursors.WaitCursor;
 }

 private void OnDialogClosed(object sender,FormClosedEventArgs e)
 {
  Cursor = Cursors.Default;
 }

 private void OnDeleteClick(object sender,EventArgs e)
 {
  DataGridViewRow selectedRow = GetSelectedRow();
  if(selectedRow != null)
  {
   string question = StringResources.Get(563413261);
   DialogResult result;
   // Cancel resets this form's DialogResult to None and leaves the row alone. No also returns
   // without deleting.
   if((result = MessageBoxHelper.Show(this,FormStartPosition.CenterParent,question,StringResources.Get(563432724),MessageBoxButtons.YesNoCancel,MessageBoxIcon.Warning))
     == DialogResult.Cancel)
   {
    DialogResult = DialogResult.None;
    return;
   }
   if(result == DialogResult.No)
    return;
   // Deleting the bound row's DataRow also removes its grid row (Mono's Rows.Remove leaves the
   // DataRow as it was), and that deletion is what SaveTemplateTable sends.
   ((DataRowView)selectedRow.DataBoundItem).Delete();
   string error = null;
   bool saved = false;
   try
   {
    saved = EmployeeDataAccess.SaveTemplateTable((DSGrafik.TemplateTable)templatesGrid.DataSource,out error);
   }
   catch(OdbcException ex)
   {
    MessageBoxHelper.Show(this,FormStartPosition.CenterParent,ex.Message,StringResources.Get(563432724),MessageBoxButtons.OK,MessageBoxIcon.Error);
    templatesGrid.Focus();
   }
   catch(SystemException ex)
   {
    MessageBoxHelper.Show(this,FormStartPosition.CenterParent,ex.Message,StringResources.Get(563432724),MessageBoxButtons.OK,MessageBoxIcon.Error);
    templatesGrid.Focus();
   }

   // Built after the save but before AcceptChanges, while the deleted row still has the Deleted
   // state.
   TemplateChangesEventArgs args = new TemplateChangesEventArgs((DSGrafik.TemplateTable)templatesGrid.DataSource);
   if(saved && templateChanged != null)
    templateChanged(this,args);
   if(saved)
    ((DSGrafik.TemplateTable)templatesGrid.DataSource).AcceptChanges();
   else
    MessageBoxHelper.Show(this,FormStartPosition.CenterParent,error,StringResources.Get(563574217),MessageBoxButtons.OK,MessageBoxIcon.Error);
  }
 }

 private void OnEditClick(object sender,EventArgs e)
 {
  DataGridViewRow selectedRow = GetSelectedRow();
  if(selectedRow != null)
  {
   DSGrafik.TemplateTable table = (DSGrafik.TemplateTable)templatesGrid.DataSource;
   // Cells[4] holds the template id in the hidden column and Cells[0] holds the position name.
   // LoadTemplate shows the load error itself and returns null on failure.
   EditTemplateDialog dialog = new EditTemplateDialog(table,LoadTemplate((long)selectedRow.Cells[4].Value),
     (string)selectedRow.Cells[0].Value);
   try
   {
    dialog.AddConfirmed(new DataChangedHandler(OnConfirmed));
    dialog.AddCancelled(new DataChangedHandler(OnCancelled));
    DialogResult result;
    if((result = dialog.ShowDialog(this)) == DialogResult.OK)
    {
     RefreshTemplateDetails();
     Roster2 template = dialog.GetTemplate();
     DataRowView rowView = (DataRowView)selectedRow.DataBoundItem;
     DSGrafik.STANOWISKO_SZABLON_PRACYRow row = (DSGrafik.STANOWISKO_SZABLON_PRACYRow)rowView.Row;
     // Each column is assigned only when the dialog's value differs. TYP_SZABLONU is compared by
     // turning its label back into a ScheduleType.
     if(row.NAZWA_STANOWISKA != dialog.GetPositionName())
      row.NAZWA_STANOWISKA = dialog.GetPositionName();
     if(row.ID_SZABLONU != template.Id)
      row.ID_SZABLONU = template.Id;
     if(row.NAZWA_SZABLONU != template.GetTitle())
      row.NAZWA_SZABLONU = template.GetTitle();
     if(ParseScheduleType(row.TYP_SZABLONU) != template.Schedule)
      row.TYP_SZABLONU = template.GetScheduleLabel(template.Schedule);
     if(row.OPIS_SZABLONU != template.GetNote())
      row.OPIS_SZABLONU = template.GetNote();

     string error = null;
     bool saved = false;
     try
     {
      saved = EmployeeDataAccess.SaveTemplateTable((DSGrafik.TemplateTable)templatesGrid.DataSource,out error);
     }
     catch(OdbcException ex)
     {
      MessageBoxHelper.Show(this,FormStartPosition.CenterParent,ex.Message,StringResources.Get(563432724),
        MessageBoxButtons.OK,MessageBoxIcon.Error);
      templatesGrid.Focus();
     }
     catch(SystemException ex)
     {
      MessageBoxHelper.Show(this,FormStartPosition.CenterParent,ex.Message,StringResources.Get(563432724),
        MessageBoxButtons.OK,MessageBoxIcon.Error);
      templatesGrid.Focus();
     }

     TemplateChangesEventArgs args = new TemplateChangesEventArgs((DSGrafik.TemplateTable)templatesGrid.DataSource);
     if(saved && templateChanged != null)
      templateChanged(this,args);
     if(saved)
      ((DSGrafik.TemplateTable)templatesGrid.DataSource).AcceptChanges();
     else
      MessageBoxHelper.Show(this,FormStartPosition.CenterParent,error,StringResources.Get(563574217),MessageBoxButtons.OK,MessageBoxIcon.Error);
    }
    else
     RefreshTemplateDetails();
   }
   finally
   {
    ((IDisposable)dialog).Dispose();
   }
  }
 }

 /// <summary>
 /// The sender is the form itself. Its position is stored on every move once trackLayout is true.
 /// </summary>
 private void FormLocationChanged(object sender,EventArgs e)
 {
  if(trackLayout)
  {
   Point location = ((Form)sender).Location;
   WindowLayouts.ConsoleLeft(location.X);
   WindowLayouts.ConsoleTop(location.Y);
  }
 }

 private void FormSizeChanged(object sender,EventArgs e)
 {
  if(trackLayout)
  {
   Size size = ((Form)sender).Size;
   WindowLayouts.ConsoleWidth(size.Width);
   WindowLayouts.ConsoleHeight(size.Height);
  }
 }

 private PreviewForm previewForm;
 /// <summary>
 /// At most one help preview is open at a time. Later clicks do nothing until OnPreviewClosed
 /// clears the field.
 /// </summary>
 private void OnHelpClick(object sender,EventArgs e)
 {
  if(previewForm == null)
  {
   previewForm = new PreviewForm(Text,UiResources.TextResource30(),new Size(400,230),PreviewForm.PreviewMode.ReadWrite);
   previewForm.FormClosed += OnPreviewClosed;

   previewForm.Show(this);
  }
 }

 private void OnPreviewClosed(object sender,FormClosedEventArgs e)
 {
  previewForm = null;
 }

 /// <summary>
 /// The second test always decides: the buttons end up enabled whenever at least one cell is
 /// selected, even without a full row selection. This matches the fallback in GetSelectedRow.
 /// </summary>
 private void GridSelectionChanged(object sender,EventArgs e)
 {

  if(templatesGrid.SelectedRows == null || templatesGrid.SelectedRows.Count == 0)
  {
   editButton.Enabled = deleteButton.Enabled = false;
  }
  else
  {
   editButton.Enabled = deleteButton.Enabled = true;
  }
  if(templatesGrid.SelectedCells == null || templatesGrid.SelectedCells.Count == 0)
  {
   editButton.Enabled = deleteButton.Enabled = false;
   return;
  }
  editButton.Enabled = deleteButton.Enabled = true;

 }

 /// <summary>
 /// Rejects a row whose column 0 value equals that of another row. The == comparison is ordinal and
 /// case-sensitive. Example: "Kasa" and "kasa" are not duplicates.
 /// </summary>
 private void GridRowValidating(object sender,DataGridViewCellCancelEventArgs e)
 {
  if(templatesGrid.Rows[e.RowIndex].IsNewRow)
   return;
  bool duplicate = false;
  string positionName = (string)templatesGrid.Rows[e.RowIndex].Cells[0].Value;
  foreach(DataGridViewRow row in templatesGrid.Rows)
  {
   if(row.Index != e.RowIndex &&
    (string)row.Cells[0].Value == positionName)
   {
    duplicate = true;
    break;
   }
  }
  if(duplicate)
  {
   MessageBoxHelper.Show(this,FormStartPosition.CenterParent,
     StringResources.Get(563432929),StringResources.Get(563432724),MessageBoxButtons.OK,MessageBoxIcon.Error);
   e.Cancel = true;
   templatesGrid.Focus();
   // Moves the cursor back to the name cell of the rejected row, so the user can correct it.
   templatesGrid.CurrentCell = templatesGrid.Rows[e.RowIndex].Cells[0];
  }
 }

 private void GridDataError(object sender,DataGridViewDataErrorEventArgs e)
 {
  MessageBoxHelper.Show(this,FormStartPosition.CenterParent,e.Exception.Message,StringResources.Get(563432724),
    MessageBoxButtons.OK,MessageBoxIcon.Error);
  // Cancelling the event stops the grid from raising its own exception dialog.
  e.Cancel = true;
  templatesGrid.Focus();
 }

 /// <summary>
 /// With MultiSelect off, this returns the single selected row, or else the row of the first
 /// selected cell, or null when nothing is selected.
 /// </summary>
 private DataGridViewRow GetSelectedRow()
 {
  DataGridViewRow selectedRow = null;
  if(templatesGrid.SelectedRows != null && templatesGrid.SelectedRows.Count > 0)
  {
   selectedRow = templatesGrid.SelectedRows[0];
  }
  else if(templatesGrid.SelectedCells != null && templatesGrid.SelectedCells.Count > 0)
  {
   selectedRow = templatesGrid.Rows[templatesGrid.SelectedCells[0].RowIndex];
  }
  return selectedRow;
 }

 private Roster2 LoadTemplate(long templateId)
 {
  string error;
  Roster2 template;
  if(EmployeeDataAccess.LoadSchedule(templateId,out template,out error))
   return template;
  MessageBoxHelper.Show(this,FormStartPosition.CenterParent,error,StringResources.Get(563574217),MessageBoxButtons.OK,MessageBoxIcon.Error);
  return null;
 }

 /// <summary>
 /// Maps a stored label back to its enum value. Any other label, including null, falls through to
 /// WSZYSTKO.
 /// </summary>
 private ScheduleType ParseScheduleType(string value)
 {
  if(value == StringResources.Get(563532770))
   return ScheduleType.WSZYSTKIE_DNI;
  if(value == StringResources.Get(563532766))
   return ScheduleType.WSZYSTKIE_DNI_ROB;
  if(value == StringResources.Get(563532726))
   return ScheduleType.TYGODNIOWY;
  if(value == StringResources.Get(563532709))
   return ScheduleType.DNI_MIESIACA;
  return ScheduleType.WSZYSTKO;
 }

 private void LoadData()
 {
  DSGrafik.TemplateTable table = null;
  string error = null;
  if(EmployeeDataAccess.LoadTemplateTable(out table,out error) && table != null)
  {
   templatesGrid.DataSource = table;
   templatesGrid.Columns[0].HeaderText = StringResources.Get(563413588);
   templatesGrid.Columns[1].HeaderText = StringResources.Get(563413581);
   templatesGrid.Columns[2].HeaderText = StringResources.Get(563413538);
   templatesGrid.Columns[3].HeaderText = StringResources.Get(563413529);
   // Column 4 holds ID_SZABLONU. It is hidden but still read by OnEditClick through Cells[4].
   templatesGrid.Columns[4].Visible = false;
   ((DataGridViewTextBoxColumn)templatesGrid.Columns[0]).MaxInputLength = 50;
   // Marks the loaded rows Unchanged, so GetChanges and SaveTemplateTable see only later edits.
   table.AcceptChanges();
  }
  else
  {
   MessageBoxHelper.Show(this,FormStartPosition.CenterParent,error,StringResources.Get(563574217),MessageBoxButtons.OK,MessageBoxIcon.Error);
  }
 }

 /// <summary>
 /// Reloads the table and copies NAZWA_SZABLONU and OPIS_SZABLONU into each live row from the first
 /// fresh row with the same ID_SZABLONU. Example: if template 7 was renamed in the dialog, every
 /// position using id 7 shows the new title. If the reload fails, rows are left as they were.
 /// </summary>
 private void RefreshTemplateDetails()
 {
  DSGrafik.TemplateTable table = (DSGrafik.TemplateTable)templatesGrid.DataSource;
  DSGrafik.TemplateTable freshTable = null;
  string error = null;
  if(EmployeeDataAccess.LoadTemplateTable(out freshTable,out error) && freshTable != null)
  {
   foreach(DSGrafik.STANOWISKO_SZABLON_PRACYRow row in table)
   {
    // A deleted row has no current values to read, so it is skipped.
    if(row.RowState == DataRowState.Deleted)
     continue;
    foreach(DSGrafik.STANOWISKO_SZABLON_PRACYRow freshRow in freshTable)
    {
     if(row.ID_SZABLONU == freshRow.ID_SZABLONU)
     {
      if(row.NAZWA_SZABLONU != freshRow.NAZWA_SZABLONU)
       row.NAZWA_SZABLONU = freshRow.NAZWA_SZABLONU;
      if(row.OPIS_SZABLONU != freshRow.OPIS_SZABLONU)
       row.OPIS_SZABLONU = freshRow.OPIS_SZABLONU;
      break;
     }
    }
   }
  }
  else
  {
   MessageBoxHelper.Show(this,FormStartPosition.CenterParent,error,StringResources.Get(563574217),MessageBoxButtons.OK,MessageBoxIcon.Error);
  }
 }

 private void ApplyLayout()
 {
  // The dialog is constructed around this form only so that Apply can update its settings. It is
  // never shown.
  ConfigDialog config = new ConfigDialog(this);
  config.Apply();
 }

 #endregion
 /// <summary>
 /// Builds the controls and wires the handlers. The grid is read-only and single-select, users
 /// cannot add or delete rows in it directly, and the edit and delete buttons start disabled.
 /// closeButton is the CancelButton, so Escape closes the form with DialogResult.Cancel.
 /// </summary>
 private void InitializeComponent()
 {
  DataGridViewCellStyle alternatingRowsStyle = new DataGridViewCellStyle();
  DataGridViewCellStyle columnHeadersStyle = new DataGridViewCellStyle();
  DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
  DataGridViewCellStyle rowHeadersStyle = new DataGridViewCellStyle();
  DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
  titleLabel = new Label();
  closeButton = new Button();
  titlePanel = new Panel();
  helpButton = new Button();
  templatesGrid = new DataGridView();
  editButton = new Button();
  addButton = new Button();
  deleteButton = new Button();
  titlePanel.SuspendLayout();
  ((ISupportInitialize)templatesGrid).BeginInit();
  SuspendLayout();
  titleLabel.AutoSize = true;
  titleLabel.BackColor = Color.Transparent;
  titleLabel.Font = new Font(StringResources.Get(563569743),9.75f,FontStyle.Bold,GraphicsUnit.Point,238);
  titleLabel.ForeColor = Color.MidnightBlue;
  titleLabel.Location = new Point(1,4);
  titleLabel.Name = StringResources.Get(563570047);
  titleLabel.Size = new Size(173,16);
  titleLabel.TabIndex = 0;
  titleLabel.Text = StringResources.Get(563414015);
  closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
  closeButton.DialogResult = DialogResult.Cancel;
  closeButton.Location = new Point(562,319);
  closeButton.Name = StringResources.Get(563570589);
  closeButton.Size = new Size(110,30);
  closeButton.TabIndex = 1;
  closeButton.Text = StringResources.Get(563552465);
  closeButton.UseVisualStyleBackColor = true;
  titlePanel.BackgroundImage = UiResources.ImageResource14();
  titlePanel.BackgroundImageLayout = ImageLayout.Stretch;
  titlePanel.Controls.Add(titleLabel);
  titlePanel.Location = new Point(12,5);
  titlePanel.Name = StringResources.Get(563511872);
  titlePanel.Size = new Size(400,25);
  titlePanel.TabIndex = 0;
  helpButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
  helpButton.Location = new Point(12,317);
  helpButton.Name = StringResources.Get(563570638);
  helpButton.Size = new Size(40,35);
  helpButton.TabIndex = 4;
  helpButton.Text = StringResources.Get(563570608);
  helpButton.UseVisualStyleBackColor = true;
  helpButton.Click += OnHelpClick;
  templatesGrid.AllowUserToAddRows = false;
  templatesGrid.AllowUserToDeleteRows = false;
  alternatingRowsStyle.BackColor = Color.Gainsboro;
  alternatingRowsStyle.WrapMode = DataGridViewTriState.True;
  templatesGrid.AlternatingRowsDefaultCellStyle = alternatingRowsStyle;
  templatesGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
  templatesGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
  templatesGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
  templatesGrid.BackgroundColor = Color.LightGray;
  columnHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
  columnHeadersStyle.BackColor = Color.Silver;
  columnHeadersStyle.Font = new Font(StringResources.Get(563569743),8.25f,FontStyle.Bold,GraphicsUnit.Point,238);
  columnHeadersStyle.ForeColor = Color.Black;
  columnHeadersStyle.SelectionBackColor = SystemColors.Highlight;
  columnHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
  columnHeadersStyle.WrapMode = DataGridViewTriState.True;
  templatesGrid.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
  templatesGrid.ColumnHeadersHeight = 25;
  templatesGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
  defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
  defaultCellStyle.BackColor = Color.WhiteSmoke;
  defaultCellStyle.Font = new Font(StringResources.Get(563569743),8.25f,FontStyle.Regular,GraphicsUnit.Point,238);
  defaultCellStyle.ForeColor = SystemColors.ControlText;
  defaultCellStyle.SelectionBackColor = SystemColors.Highlight;
  defaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
  defaultCellStyle.WrapMode = DataGridViewTriState.True;
  templatesGrid.DefaultCellStyle = defaultCellStyle;
  templatesGrid.EditMode = DataGridViewEditMode.EditOnF2;
  templatesGrid.GridColor = Color.DimGray;
  templatesGrid.Location = new Point(12,36);
  templatesGrid.MultiSelect = false;
  templatesGrid.Name = StringResources.Get(563413970);
  templatesGrid.ReadOnly = true;
  rowHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
  rowHeadersStyle.BackColor = Color.Silver;
  rowHeadersStyle.Font = new Font(StringResources.Get(563569743),8.25f,FontStyle.Regular,GraphicsUnit.Point,238);
  rowHeadersStyle.ForeColor = SystemColors.WindowText;
  rowHeadersStyle.SelectionBackColor = SystemColors.Highlight;
  rowHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
  rowHeadersStyle.WrapMode = DataGridViewTriState.True;
  templatesGrid.RowHeadersDefaultCellStyle = rowHeadersStyle;
  templatesGrid.RowHeadersWidth = 30;
  templatesGrid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
  rowsStyle.WrapMode = DataGridViewTriState.True;
  templatesGrid.RowsDefaultCellStyle = rowsStyle;
  templatesGrid.Size = new Size(660,275);
  templatesGrid.TabIndex = 5;
  templatesGrid.DataError += GridDataError;
  templatesGrid.RowValidating += GridRowValidating;
  templatesGrid.SelectionChanged += GridSelectionChanged;
  editButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
  editButton.Enabled = false;
  editButton.Location = new Point(230,319);
  editButton.Name = StringResources.Get(563433062);
  editButton.Size = new Size(149,30);
  editButton.TabIndex = 6;
  editButton.Text = StringResources.Get(563413960);
  editButton.UseVisualStyleBackColor = true;
  editButton.Click += OnEditClick;
  addButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
  addButton.Location = new Point(75,319);
  addButton.Name = StringResources.Get(563413920);
  addButton.Size = new Size(149,30);
  addButton.TabIndex = 7;
  addButton.Text = StringResources.Get(563413913);
  addButton.UseVisualStyleBackColor = true;
  addButton.Click += OnAddClick;
  deleteButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
  deleteButton.Enabled = false;
  deleteButton.Location = new Point(385,319);
  deleteButton.Name = StringResources.Get(563413885);
  deleteButton.Size = new Size(149,30);
  deleteButton.TabIndex = 8;
  deleteButton.Text = StringResources.Get(563413843);
  deleteButton.UseVisualStyleBackColor = true;
  deleteButton.Click += OnDeleteClick;
  AutoScaleDimensions = new SizeF(6f,13f);
  AutoScaleMode = AutoScaleMode.Font;
  BackColor = SystemColors.Control;
  CancelButton = closeButton;
  ClientSize = new Size(684,361);
  Controls.Add(deleteButton);
  Controls.Add(addButton);
  Controls.Add(editButton);
  Controls.Add(templatesGrid);
  Controls.Add(helpButton);
  Controls.Add(titlePanel);
  Controls.Add(closeButton);
  MinimizeBox = false;
  MinimumSize = new Size(700,400);
  Name = StringResources.Get(563413822);
  ShowIcon = false;
  ShowInTaskbar = false;
  StartPosition = FormStartPosition.Manual;
  Text = StringResources.Get(563432724);
  Load += OnFormLoad;
  LocationChanged += FormLocationChanged;
  SizeChanged += FormSizeChanged;
  titlePanel.ResumeLayout(false);
  titlePanel.PerformLayout();
  ((ISupportInitialize)templatesGrid).EndInit();
  ResumeLayout(false);
 }

 /// <summary>
 /// Disposes the designer container when it exists, then lets Form dispose the child controls.
 /// </summary>
 protected override void Dispose(bool disposing)
 {
  if(disposing && components != null)
   components.Dispose();
  base.Dispose(disposing);
 }


 private IContainer components;
 private Button closeButton;
 private Panel titlePanel;
 private Label titleLabel;
 private Button helpButton;
 /// <summary>
 /// Its DataSource is the TemplateTable set in LoadData, which every handler casts back before
 /// editing rows or saving.
 /// </summary>
 private DataGridView templatesGrid;
 private Button editButton;
 private Button addButton;
 private Button deleteButton;
}
