/*
 * Shows a grid of monthly duty values for one year, lets the user edit it, and writes the changes
 * back. The values are held as whole numbers (short) or as those numbers divided by 8 (double). On
 * load, LoadYears fills the year list and may add the next year, then LoadData fetches that year's
 * table, copies it and binds it to the grid. The radio buttons rebind the grid through DaysToHours
 * or HoursToDays. The grid handlers check each edit against valueType. Saving turns the grid back
 * into whole numbers, writes it through EmployeeDataAccess and then raises saveRequested. The
 * Enabled state of saveButton is the shared flag that the handlers set and clear.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Grafik;
using Grafik.Properties;

public sealed partial class MainForm : Form
{
    /// <summary>
    /// Multicast delegate raised by SaveToDatabase only after a successful write; subscribers
    /// attach through AddSaveRequestedHandler and RemoveSaveRequestedHandler.
    /// </summary>
    private ErrorHandler saveRequested;
    /// <summary>
    /// Either typeof(short) or typeof(double), matching the bound table; dutyGrid_CellValidating
    /// uses it to choose the numeric check, and it stays null until a table is bound.
    /// </summary>
    private Type valueType;
    /// <summary>
    /// Year of the last load; yearComboBox_SelectedIndexChanged compares against it so that
    /// selecting the year already shown does not reload the grid.
    /// </summary>
    private short selectedYear;
    /// <summary>
    /// The open preview window, or null; dbButton_Click uses it so that only one preview is open at
    /// a time.
    /// </summary>
    private PreviewForm previewForm;
    /// <summary>
    /// False until the constructor finishes, so the size and location set inside
    /// InitializeComponent are not stored as the user's window layout.
    /// </summary>
    private bool layoutTracking;

    public MainForm()
    {
        InitializeComponent();
        // The adapter only exists after InitializeComponent, so the connection must be assigned
        // afterwards and before Load calls LoadYears, which fills through it.
        yearAdapter.Connection = EmployeeDataAccess.GetConnection();
        layoutTracking = true;
    }

    public void AddSaveRequestedHandler(ErrorHandler handler)
    {
        // Lock-free add: combine the handler with the current delegate, then swap it in only if
        // the field still holds the value just read. If another thread changed it in between,
        // CompareExchange returns that newer value and the loop retries from there.
        ErrorHandler previous;
        ErrorHandler current = saveRequested;
        do
        {
            previous = current;
            var combined = (ErrorHandler)Delegate.Combine(previous, handler);
            current = System.Threading.Interlocked.CompareExchange(ref saveRequested, combined, previous);
        } while (current != previous);
    }

    public void RemoveSaveRequestedHandler(ErrorHandler handler)
    {
        // Same retry loop as AddSaveRequestedHandler, using Delegate.Remove; removing a handler
        // that is not attached leaves the list unchanged.
        ErrorHandler previous;
        ErrorHandler current = saveRequested;
        do
        {
            previous = current;
            var combined = (ErrorHandler)Delegate.Remove(previous, handler);
            current = System.Threading.Interlocked.CompareExchange(ref saveRequested, combined, previous);
        } while (current != previous);
    }

    private void MainForm_Load(object sender, EventArgs e)
    {
        BackColor = Settings.Default.BackColor;
        dutyGrid.BackgroundColor = Settings.Default.WorkColor;
        dutyGrid.ColumnHeadersDefaultCellStyle.BackColor = Settings.Default.BackColor2;
        dutyGrid.RowHeadersDefaultCellStyle.BackColor = Settings.Default.BackColor2;
        dutyGrid.AlternatingRowsDefaultCellStyle.BackColor = Settings.Default.BackColor;

        // Fills the years, chooses one and binds its table; the column setup below needs the grid
        // to be bound already.
        LoadYears();

        // DataSource stays null when LoadData got no table, so none of the columns below would
        // exist.
        if (dutyGrid.DataSource != null)
        {
            // Column 0 holds the month name and is read-only; column 1 holds the year and is
            // hidden; columns 2 to 6 hold the five fixed-width value columns.
            dutyGrid.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dutyGrid.Columns[0].MinimumWidth = 200;
            dutyGrid.Columns[0].HeaderText = "Miesiąc";
            dutyGrid.Columns[0].ReadOnly = true;

            dutyGrid.Columns[1].Visible = false;

            dutyGrid.Columns[2].HeaderText = "Pon→Wt";
            dutyGrid.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dutyGrid.Columns[2].Width = 100;
            dutyGrid.Columns[2].MinimumWidth = 100;

            dutyGrid.Columns[3].HeaderText = "Wt→Śr";
            dutyGrid.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dutyGrid.Columns[3].Width = 100;
            dutyGrid.Columns[3].MinimumWidth = 100;

            dutyGrid.Columns[4].HeaderText = "Śr→Cz";
            dutyGrid.Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dutyGrid.Columns[4].Width = 100;
            dutyGrid.Columns[4].MinimumWidth = 100;

            dutyGrid.Columns[5].HeaderText = "Cz→Pi";
            dutyGrid.Columns[5].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dutyGrid.Columns[5].Width = 100;
            dutyGrid.Columns[5].MinimumWidth = 100;

            dutyGrid.Columns[6].HeaderText = "Pi→Ni";
            dutyGrid.Columns[6].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dutyGrid.Columns[6].Width = 100;
            dutyGrid.Columns[6].MinimumWidth = 100;
        }

        dutyGrid.ClearSelection();

        // Runs after the column setup, so any settings the config dialog applies act on the final
        // grid.
        ApplyConfig();

        // With no rows there is nothing to save, so the flag for unsaved changes is cleared.
        if (dutyGrid.Rows.Count == 0)
        {
            saveButton.Enabled = false;
        }
    }

    /// <summary>
    /// The Enabled state of saveButton acts as the unsaved-changes flag. The button's DialogResult
    /// of OK closes the form after this handler unless No resets DialogResult to None.
    /// </summary>
    private void closeButton_Click(object sender, EventArgs e)
    {
        if (saveButton.Enabled)
        {
            string mes = "Czy bezwzględnie chcesz zamknąć okno z niezapisanymi zmianami?" + Environment.NewLine +
                         "Naciśnij 'Nie' aby wrócić do tego okna i zapisać zmiany." + Environment.NewLine +
                         "Naciśnij 'Tak' aby opuścić bieżące okno i utracić niezapisane zmiany.";
            DialogResult dr = MessageBoxHelper.Show(this, FormStartPosition.CenterParent, mes,
                "Zapytanie", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (dr == DialogResult.No)
            {
                DialogResult = DialogResult.None;
            }
        }
    }

    private void saveButton_Click(object sender, EventArgs e)
    {
        if (SaveChanges())
        {
            // Clears the flag before ReloadData, which turns it back on whenever the reloaded grid
            // has rows.
            saveButton.Enabled = false;
            ReloadData();
        }
    }

    private void dbButton_Click(object sender, EventArgs e)
    {
        // A second click while the preview is open does nothing; previewForm_FormClosed resets the
        // field so that a later click opens a new window.
        if (previewForm == null)
        {
            previewForm = new PreviewForm(Text, UiResources.TextResource31(), new Size(400, 300), PreviewForm.PreviewMode.Text);
            previewForm.FormClosed += previewForm_FormClosed;
            previewForm.Show(this);
        }
    }

    private void previewForm_FormClosed(object sender, FormClosedEventArgs e)
    {
        previewForm = null;
    }

    private void displayRadioButton_CheckedChanged(object sender, EventArgs e)
    {
        // Both radio buttons share this handler, and it fires for the one being unchecked as well.
        // The Checked test means only the newly checked button converts the table. The buttons are
        // told apart by the Name strings set in the designer.
        var rb = (RadioButton)sender;

        if (rb.Name == "ffrdb1" && rb.Checked)
        {
            // Converts the currently bound table, so unsaved edits carry over. For example, 1.625
            // becomes 13; rows marked Deleted are dropped.
            dutyGrid.DataSource = DaysToHours((DataTable)dutyGrid.DataSource);
            dutyGrid.DefaultCellStyle.Format = "0";
            valueType = typeof(short);
            dutyGrid.Sort(dutyGrid.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
        }
        else if (rb.Name == "ffrdb2" && rb.Checked)
        {
            dutyGrid.DataSource = HoursToDays((DataTable)dutyGrid.DataSource);
            // Three decimals show any multiple of 1/8 exactly, for example 3 becomes 0.375.
            dutyGrid.DefaultCellStyle.Format = "N3";
            valueType = typeof(double);
            dutyGrid.Sort(dutyGrid.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
        }

        dutyGrid.ClearSelection();
    }

    private void yearComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
        // SelectedIndex is -1 while the list is empty or has no selection, and SelectedValue would
        // not be a year then.
        if (yearComboBox.SelectedIndex > -1 && (short)yearComboBox.SelectedValue != selectedYear)
        {
            ReloadData();
        }
    }

    private void MainForm_LocationChanged(object sender, EventArgs e)
    {
        // The form's current position and size are stored through WindowLayouts after every move
        // or resize.
        if (layoutTracking)
        {
            Point loc = ((Form)sender).Location;
            WindowLayouts.PropertiesLeft(loc.X);
            WindowLayouts.PropertiesTop(loc.Y);
        }
    }

    private void MainForm_SizeChanged(object sender, EventArgs e)
    {
        if (layoutTracking)
        {
            Size size = ((Form)sender).Size;
            WindowLayouts.PropertiesWidth(size.Width);
            WindowLayouts.PropertiesHeight(size.Height);
        }
    }

    private void ApplyConfig()
    {
        var dialog = new ConfigDialog(this);
        dialog.Apply();
    }

    private void dutyGrid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
    {
        // The placeholder row for new entries is skipped; the grid does not allow adding rows here
        // anyway.
        if (dutyGrid.Rows[e.RowIndex].IsNewRow)
        {
            return;
        }

        // A blank or all-space entry is rejected in column 0 and columns 2 to 6. Column 1 has no
        // case, so a blank there is accepted.
        if (string.IsNullOrEmpty(Convert.ToString(e.FormattedValue).Trim()))
        {
            switch (e.ColumnIndex)
            {
                case 0:
                    ShowEmptyCellMessage(0);
                    e.Cancel = true;
                    break;
                case 2:
                    ShowEmptyCellMessage(2);
                    e.Cancel = true;
                    break;
                case 3:
                    ShowEmptyCellMessage(3);
                    e.Cancel = true;
                    break;
                case 4:
                    ShowEmptyCellMessage(4);
                    e.Cancel = true;
                    break;
                case 5:
                    ShowEmptyCellMessage(5);
                    e.Cancel = true;
                    break;
                case 6:
                    ShowEmptyCellMessage(6);
                    e.Cancel = true;
                    break;
            }
            return;
        }

        // Column 0 is text, so only the number columns go on to the numeric checks.
        if (e.ColumnIndex < 1)
        {
            return;
        }

        if (valueType == typeof(short))
        {
            short nv = 0;
            try
            {
                // "40000" overflows a short and gets the type message; text such as "abc" or "1.5"
                // throws a different exception and gets the format message.
                nv = Convert.ToInt16(e.FormattedValue);
            }
            catch (OverflowException)
            {
                MessageBoxHelper.Show(this, FormStartPosition.CenterParent,
                    "Wartość podana w komórce nie jest liczbą typu short.",
                    "Sprawdź", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
                return;
            }
            catch
            {
                MessageBoxHelper.Show(this, FormStartPosition.CenterParent,
                    "Format komórki jest nieprawidłowy.",
                    "Sprawdź", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
                return;
            }

            if (nv < 0)
            {
                MessageBoxHelper.Show(this, FormStartPosition.CenterParent,
                    "Tylko wartości ujemne.",
                    "Sprawdź", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
            }
        }
        else if (valueType == typeof(double))
        {
            double nv = 0;
            try
            {
                // Parses with the current culture's number format.
                nv = Convert.ToDouble(e.FormattedValue);
            }
            catch (OverflowException)
            {
                MessageBoxHelper.Show(this, FormStartPosition.CenterParent,
                    "Wartość podana w komórce nie jest liczbą typu dowlne.",
                    "Sprawdź", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
                return;
            }
            catch
            {
                MessageBoxHelper.Show(this, FormStartPosition.CenterParent,
                    "Format komórki jest nieprawidłowy.",
                    "Sprawdź", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
                return;
            }

            if (nv < 0)
            {
                MessageBoxHelper.Show(this, FormStartPosition.CenterParent,
                    "Tylko wartości ujemne.",
                    "Sprawdź", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
                return;
            }

            // Guards the conversion back to whole numbers, which multiplies by 8: 4096 gives 32768
            // and is rejected, while 4095.875 gives 32767 and is accepted.
            if (nv * 8 > short.MaxValue)
            {
                MessageBoxHelper.Show(this, FormStartPosition.CenterParent,
                    "Wartość podana w komórce nie jest liczbą typu short.",
                    "Sprawdź", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
            }
        }
    }

    private void dutyGrid_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
    {
        var dg = (DataGridView)sender;
        if (dg.Rows[e.RowIndex].IsNewRow)
        {
            return;
        }

        int emptyColumn;
        // Checks every cell, hidden column 1 included, for DBNull. The row stays in edit and
        // saving is turned off until the row is complete.
        bool hasEmpty = FindEmptyCell(dg.Rows[e.RowIndex], out emptyColumn);
        if (hasEmpty)
        {
            ShowEmptyCellMessage(emptyColumn);
            e.Cancel = true;
            saveButton.Enabled = false;
        }
    }

    private void dutyGrid_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
    {
        if (dutyGrid.Rows.Count == 0)
        {
            saveButton.Enabled = false;
        }
    }

    private void dutyGrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
    {
        // Raised when the grid cannot commit a value to the bound table. The edit is cancelled and
        // saving turned off, so a bad value cannot reach SaveChanges.
        MessageBoxHelper.Show(this, FormStartPosition.CenterParent,
            e.Exception.Message, "Sprawdź", MessageBoxButtons.OK, MessageBoxIcon.Error);
        e.Cancel = true;
        saveButton.Enabled = false;
    }

    private void LoadYears()
    {
        Clock.Start();
        // ClearBeforeFill is set, so a refill replaces the year rows instead of adding duplicates.
        yearAdapter.Fill(dsGrafik.ROK);
        // Mono's combo box does not follow the binding source to its current row after the fill.
        yearComboBox.SelectedIndex = yearBindingSource.Position;

        DateTime dt = DateTime.Now;
        // From 1 November onward, the following year must be available for planning.
        var rd = new DateTime(dt.Year, 11, 1);

        if (dt >= rd)
        {
            var nextYear = (short)(dt.Year + 1);

            bool yearFound = false;
            bool exists;
            string message;
            // If the check itself fails, the error is shown and yearFound stays false, so the next
            // year is still added to the local list.
            if (EmployeeDataAccess.YearExists(nextYear, out exists, out message))
            {
                yearFound = exists;
            }
            else
            {
                MessageBoxHelper.Show(this, FormStartPosition.CenterParent,
                    message, "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if (yearFound)
            {
                selectedYear = (short)yearComboBox.SelectedValue;
            }
            else
            {
                // Adds the year only to the local ROK table. The grid for that year comes from
                // LoadEmployeeUpdates just like any other year.
                DSGrafik.ROKRow newYearRow = dsGrafik.ROK.NewROKRow();
                newYearRow[0] = nextYear;
                dsGrafik.ROK.AddROKRow(newYearRow);

                selectedYear = (short)(dt.Year + 1);
                // Setting Text on a drop-down list selects the item with that text, so LoadData
                // reads the new year through SelectedValue.
                yearComboBox.Text = selectedYear.ToString();
            }
        }
        else
        {
            selectedYear = (short)yearComboBox.SelectedValue;
        }

        LoadData();
    }

    private void LoadData()
    {
        string mes;
        // Loads the year currently selected in the combo box, not selectedYear, which callers
        // update separately.
        var dt = EmployeeDataAccess.LoadEmployeeUpdates((short)yearComboBox.SelectedValue, out mes);
        // A message is shown even when a table is also returned.
        if (!string.IsNullOrEmpty(mes))
        {
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent,
                mes, "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        if (dt == null)
        {
            // Sets Cancel as the form's result and leaves the grid unbound.
            DialogResult = DialogResult.Cancel;
            return;
        }

        // The grid edits a copy, so the table returned by data access is not changed by user
        // edits.
        var nt = dt.Copy();
        if (nt == null) return;

        // The radio button decides the starting format, so a reload keeps the display mode the
        // user chose.
        if (hoursRadioButton.Checked)
        {
            dutyGrid.DataSource = nt;
            valueType = typeof(short);
        }
        else if (daysRadioButton.Checked)
        {
            dutyGrid.DataSource = HoursToDays(nt);
            valueType = typeof(double);
        }

        dutyGrid.Sort(dutyGrid.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
    }

    /// <summary>
    /// Builds a new whole-number table from the divided-by-8 form. Columns 0 and 1 are copied, and
    /// each value column is multiplied by 8 and truncated to a short. For example, 1.625 becomes 13
    /// and 0.3 becomes 2.
    /// </summary>
    private DataTable DaysToHours(DataTable table) // dni tygodnia na godziny
    {
        if (table == null) return null;

        int rowCount = table.Rows.Count;
        int columnCount = table.Columns.Count;
        DataRow df;

        var dt = new DataTable();
        dt.Columns.Add("Miesiąc", typeof(string));
        dt.Columns.Add("ROK", typeof(short));
        dt.Columns.Add("Pon→Wt", typeof(short));
        dt.Columns.Add("Wt→Śr", typeof(short));
        dt.Columns.Add("Śr→Cz", typeof(short));
        dt.Columns.Add("Cz→Pi", typeof(short));
        dt.Columns.Add("Pi→Ni", typeof(short));

        for (int i = 0; i < rowCount; i++)
        {
            if (table.Rows[i].RowState.Equals(DataRowState.Deleted))
                continue;

            df = dt.NewRow();
            // The loop runs over the source's columns and writes by index, so the source must have
            // the same seven columns in this order.
            for (int j = 0; j < columnCount; j++)
            {
                if (j == 0)
                {
                    df[j] = table.Rows[i][j];
                }
                else if (j == 1)
                {
                    df[j] = table.Rows[i][j];
                }
                else
                {
                    var v = (double)table.Rows[i][j];
                    if (v == 0)
                    {
                        df[j] = v;
                    }
                    else
                    {
                        var v2 = (short)(v * 8);
                        df[j] = v2;
                    }
                }
            }
            dt.Rows.Add(df);
        }

        return dt;
    }

    /// <summary>
    /// Reverse of DaysToHours: copies columns 0 and 1 and divides each value column by 8, so 13
    /// becomes 1.625. Rows marked Deleted are skipped here too.
    /// </summary>
    private DataTable HoursToDays(DataTable table) // godziny na dni tygodnia
    {
        if (table == null) return null;

        int rowCount = table.Rows.Count;
        int columnCount = table.Columns.Count;
        DataRow df;

        var dt = new DataTable();
        dt.Columns.Add("Miesiąc", typeof(string));
        dt.Columns.Add("ROK", typeof(short));
        dt.Columns.Add("Pon→Wt", typeof(double));
        dt.Columns.Add("Wt→Śr", typeof(double));
        dt.Columns.Add("Śr→Cz", typeof(double));
        dt.Columns.Add("Cz→Pi", typeof(double));
        dt.Columns.Add("Pi→Ni", typeof(double));

        for (int i = 0; i < rowCount; i++)
        {
            if (table.Rows[i].RowState.Equals(DataRowState.Deleted))
                continue;

            df = dt.NewRow();
            for (int j = 0; j < columnCount; j++)
            {
                if (j == 0)
                {
                    df[j] = table.Rows[i][j];
                }
                else if (j == 1)
                {
                    df[j] = table.Rows[i][j];
                }
                else
                {
                    var v = (short)table.Rows[i][j];
                    if (v == 0)
                    {
                        df[j] = v;
                    }
                    else
                    {
                        var v2 = v / 8D;
                        df[j] = v2;
                    }
                }
            }
            dt.Rows.Add(df);
        }

        return dt;
    }

    /// <summary>
    /// Returns the index of the first DBNull cell, checking from the first cell through the last.
    /// Returns false with column -1 when the row is null or no empty cell is
    /// found.
    /// </summary>
    private bool FindEmptyCell(DataGridViewRow row, out int column)
    {
        column = -1;

        if (row == null)
            return false;

        int cellCount = row.Cells.Count;
        for (int i = 0; i < cellCount; i++)
        {
            if (row.Cells[i].Value is DBNull)
            {
                column = i;
                return true;
            }
        }

        return false;
    }

    private void ShowEmptyCellMessage(int column)
    {
        // Columns 0 to 6 all give the same message; any other index shows nothing.
        switch (column)
        {
            case 0:
                MessageBoxHelper.Show(this, FormStartPosition.CenterParent,
                    "Odstąpienie od wprowadzenia danych nie jest możliwe.",
                    "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                break;
            case 1:
                MessageBoxHelper.Show(this, FormStartPosition.CenterParent,
                    "Odstąpienie od wprowadzenia danych nie jest możliwe.",
                    "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                break;
            case 2:
                MessageBoxHelper.Show(this, FormStartPosition.CenterParent,
                    "Odstąpienie od wprowadzenia danych nie jest możliwe.",
                    "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                break;
            case 3:
                MessageBoxHelper.Show(this, FormStartPosition.CenterParent,
                    "Odstąpienie od wprowadzenia danych nie jest możliwe.",
                    "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                break;
            case 4:
                MessageBoxHelper.Show(this, FormStartPosition.CenterParent,
                    "Odstąpienie od wprowadzenia danych nie jest możliwe.",
                    "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                break;
            case 5:
            case 6:
                MessageBoxHelper.Show(this, FormStartPosition.CenterParent,
                    "Odstąpienie od wprowadzenia danych nie jest możliwe.",
                    "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                break;
        }
    }

    private void ReloadData()
    {
        LoadData();

        dutyGrid.ClearSelection();

        // Save stays enabled after a reload whenever there are rows, and is turned off only for an
        // empty grid.
        if (dutyGrid.Rows.Count == 0)
        {
            saveButton.Enabled = false;
        }
        else
        {
            saveButton.Enabled = true;
        }

        dutyGrid.Sort(dutyGrid.Columns[0], System.ComponentModel.ListSortDirection.Ascending);

        // Recorded after the load so that the selection change for this same year does not trigger
        // another reload.
        selectedYear = (short)yearComboBox.SelectedValue;
    }

    private DSGrafik.EmployeeUpdates CollectChanges() // zapis zmian
    {
        // In the divided-by-8 display the table is converted back first, so the updates always
        // carry whole-number values.
        DataTable at = (DataTable)dutyGrid.DataSource;
        if (daysRadioButton.Checked)
        {
            at = DaysToHours(at);
        }

        var updates = new DSGrafik.EmployeeUpdates();

        int rowCount = at.Rows.Count;
        int columnCount = at.Columns.Count;
        DSGrafik.PRACOWNICY_UPDATERow nr;

        for (int i = 0; i < rowCount; i++)
        {
            if (at.Rows[i].RowState.Equals(DataRowState.Deleted))
                continue;

            nr = updates.NewPRACOWNICY_UPDATERow();
            for (int j = 0; j < columnCount; j++)
            {
                // Copies by column index, so the grid table's column order must match the
                // PRACOWNICY_UPDATE row: month, year, then the five values.
                nr[j] = at.Rows[i][j];
            }

            updates.AddPRACOWNICY_UPDATERow(nr);
        }

        return updates;
    }

    /// <summary>
    /// Cancel also resets the form's DialogResult to None. No returns false but leaves DialogResult
    /// alone.
    /// </summary>
    private bool SaveChanges() // zapisz
    {
        // The prompt names the year being saved and warns that its unsaved duties will be zeroed,
        // while other years are left as they are.
        string mes = "Czy na pewno chcesz zapisać zmiany?" + Environment.NewLine +
                     "Niezapisane dyżury na rok " + yearComboBox.Text + " zostaną wyzerowane." + Environment.NewLine +
                     "Pozostałe lata się nie zmienią.";
        DialogResult dr = MessageBoxHelper.Show(this, FormStartPosition.CenterParent, mes,
            "Zapytanie", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

        // Runs before the answer is checked, so the updates are built even when the user chooses
        // No or Cancel.
        DSGrafik.EmployeeUpdates updates = CollectChanges();

        if (dr == DialogResult.Cancel)
        {
            DialogResult = DialogResult.None;
            return false;
        }
        // Only Yes goes on to the database write.
        if (dr == DialogResult.No)
        {
            return false;
        }

        // SaveToDatabase blocks the UI thread, so the wait cursor shows while it runs.
        Cursor = Cursors.WaitCursor;
        bool saved = SaveToDatabase(updates);
        Cursor = Cursors.Default;

        // On failure SaveToDatabase has already shown the data-access message; this adds a general
        // one and keeps the form open.
        if (saved == false)
        {
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent,
                "Zapisywanie zmian nie powiodło sie.",
                "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
            DialogResult = DialogResult.None;
        }

        return saved;
    }

    private bool SaveToDatabase(DSGrafik.EmployeeUpdates updates)
    {
        string mes;
        bool saved = EmployeeDataAccess.SaveEmployeeUpdates(updates, out mes);
        if (saved)
        {
            if (saveRequested != null)
            {
                // Subscribers receive the update table that was just written as the first
                // argument; the other arguments are null or empty.
                saveRequested(this, new ErrorEventArgs(updates, null, null, null, string.Empty));
            }
        }
        else
        {
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent,
                mes, "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        return saved;
    }
}
