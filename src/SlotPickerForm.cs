/*
 * Collects a list of numbers and number ranges in a text box, plus one catalog name for each of 24
 * slots chosen from drop-down lists, and turns them into SlotEntry records. On load the text box
 * is prefilled from the given ranges, and each list is bound to the names the shift catalog
 * returns for its slot number, with nothing selected. OK parses the text and expands every number
 * into 24 entries, one per slot. When the options equal LightbarFahrplan, OK also rejects the
 * input if the time windows of the selected slots overlap. The Extra button can swap in a fresh
 * catalog, and the caller then reads the entries, the current catalog and a replaced flag through
 * the three getters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Grafik;

internal sealed class SlotPickerForm : Form
{
    /// <summary>
    /// The help window that is currently open, or null when there is none. btnHelp_Click opens a
    /// window only while this is null, and previewForm_FormClosed sets it back to null.
    /// </summary>
    private PreviewForm previewForm;
    /// <summary>
    /// Becomes true only when the Extra dialog returns OK and reports that it saved. Nothing in
    /// this form resets it afterwards.
    /// </summary>
    private bool dataReplaced;
    /// <summary>
    /// Supplies both the names listed in each drop-down and the entries that AddTimeWindows reads.
    /// btnExtra_Click can replace it with a new instance, so after that it no longer refers to the
    /// object passed to the constructor.
    /// </summary>
    private ShiftCatalog shiftCatalog;
    /// <summary>
    /// Filled by AddEntries during btnOk_Click. Every validation failure clears it, so a rejected
    /// OK leaves no partial result behind.
    /// </summary>
    private List<SlotEntry> entries = new List<SlotEntry>();
    /// <summary>
    /// Read only by FillRangeText to build the initial text.
    /// </summary>
    private IntRange[] ranges;
    /// <summary>
    /// Used only in btnOk_Click, where it decides whether the overlap check runs.
    /// </summary>
    private ScheduleOptions options;
    /// <summary>
    /// Dispose releases this only when it is not null.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private TextBox txtNote;
    private ComboBox cboSlot1;
    private Label lblNote;
    private Label lblSlot1;
    private Label lblSlot2;
    private ComboBox cboSlot2;
    private Label lblSlot3;
    private ComboBox cboSlot3;
    private Label lblSlot4;
    private ComboBox cboSlot4;
    private Label lblSlot5;
    private ComboBox cboSlot5;
    private Label lblSlot6;
    private ComboBox cboSlot6;
    private Button btnOk;
    private Button btnClear;
    private Button btnHelp;
    private Button btnExtra;
    private Label lblSlots;
    private Label lblSlot12;
    private ComboBox cboSlot12;
    private Label lblSlot11;
    private ComboBox cboSlot11;
    private Label lblSlot10;
    private ComboBox cboSlot10;
    private Label lblSlot9;
    private ComboBox cboSlot9;
    private Label lblSlot8;
    private ComboBox cboSlot8;
    private Label lblSlot7;
    private ComboBox cboSlot7;
    private Label lblSlot18;
    private ComboBox cboSlot18;
    private Label lblSlot17;
    private ComboBox cboSlot17;
    private Label lblSlot16;
    private ComboBox cboSlot16;
    private Label lblSlot15;
    private ComboBox cboSlot15;
    private Label lblSlot14;
    private ComboBox cboSlot14;
    private Label lblSlot13;
    private ComboBox cboSlot13;
    private Label lblSlot24;
    private ComboBox cboSlot24;
    private Label lblSlot23;
    private ComboBox cboSlot23;
    private Label lblSlot22;
    private ComboBox cboSlot22;
    private Label lblSlot21;
    private ComboBox cboSlot21;
    private Label lblSlot20;
    private ComboBox cboSlot20;
    private Label lblSlot19;
    private ComboBox cboSlot19;

    /// <summary>
    /// InitializeComponent must run first so that the controls exist. The arguments are only stored
    /// here; the lists are filled later, in the Load handler.
    /// </summary>
    public SlotPickerForm(ShiftCatalog catalog, IntRange[] numberRanges, ScheduleOptions scheduleOptions)
    {
        InitializeComponent();
        shiftCatalog = catalog;
        ranges = numberRanges;
        options = scheduleOptions;
    }

    /// <summary>
    /// Returns the catalog the lists are currently bound to. This is the replacement instance
    /// whenever IsDataReplaced is true.
    /// </summary>
    public ShiftCatalog GetScheduleData()
    {
        return shiftCatalog;
    }

    /// <summary>
    /// ToArray returns a new array, so the caller cannot change the form's list through it.
    /// </summary>
    public SlotEntry[] GetEntries()
    {
        return entries.ToArray();
    }

    public bool IsDataReplaced()
    {
        return dataReplaced;
    }

    /// <summary>
    /// Binding a DataSource to a ComboBox selects its first item, so each binding is followed by
    /// SelectedIndex = -1 to start every slot empty. Programmatic selection changes do not raise
    /// SelectionChangeCommitted, so OK stays disabled until the user edits the text or picks a
    /// name.
    /// </summary>
    private void SlotPickerForm_Load(object sender, EventArgs e)
    {
        BackColor = Grafik.Properties.Settings.Default.BackColor;
        // This runs before any list is bound. The TextChanged it can raise reaches UpdateButtons
        // while every list still reports index -1.
        FillRangeText();
        cboSlot1.DataSource = shiftCatalog.GetNames(1);
        cboSlot1.SelectedIndex = -1;
        cboSlot2.DataSource = shiftCatalog.GetNames(2);
        cboSlot2.SelectedIndex = -1;
        cboSlot3.DataSource = shiftCatalog.GetNames(3);
        cboSlot3.SelectedIndex = -1;
        cboSlot4.DataSource = shiftCatalog.GetNames(4);
        cboSlot4.SelectedIndex = -1;
        cboSlot5.DataSource = shiftCatalog.GetNames(5);
        cboSlot5.SelectedIndex = -1;
        cboSlot6.DataSource = shiftCatalog.GetNames(6);
        cboSlot6.SelectedIndex = -1;
        cboSlot7.DataSource = shiftCatalog.GetNames(7);
        cboSlot7.SelectedIndex = -1;
        cboSlot8.DataSource = shiftCatalog.GetNames(8);
        cboSlot8.SelectedIndex = -1;
        cboSlot9.DataSource = shiftCatalog.GetNames(9);
        cboSlot9.SelectedIndex = -1;
        cboSlot10.DataSource = shiftCatalog.GetNames(10);
        cboSlot10.SelectedIndex = -1;
        cboSlot11.DataSource = shiftCatalog.GetNames(11);
        cboSlot11.SelectedIndex = -1;
        cboSlot12.DataSource = shiftCatalog.GetNames(12);
        cboSlot12.SelectedIndex = -1;
        cboSlot13.DataSource = shiftCatalog.GetNames(13);
        cboSlot13.SelectedIndex = -1;
        cboSlot14.DataSource = shiftCatalog.GetNames(14);
        cboSlot14.SelectedIndex = -1;
        cboSlot15.DataSource = shiftCatalog.GetNames(15);
        cboSlot15.SelectedIndex = -1;
        cboSlot16.DataSource = shiftCatalog.GetNames(16);
        cboSlot16.SelectedIndex = -1;
        cboSlot17.DataSource = shiftCatalog.GetNames(17);
        cboSlot17.SelectedIndex = -1;
        cboSlot18.DataSource = shiftCatalog.GetNames(18);
        cboSlot18.SelectedIndex = -1;
        cboSlot19.DataSource = shiftCatalog.GetNames(19);
        cboSlot19.SelectedIndex = -1;
        cboSlot20.DataSource = shiftCatalog.GetNames(20);
        cboSlot20.SelectedIndex = -1;
        cboSlot21.DataSource = shiftCatalog.GetNames(21);
        cboSlot21.SelectedIndex = -1;
        cboSlot22.DataSource = shiftCatalog.GetNames(22);
        cboSlot22.SelectedIndex = -1;
        cboSlot23.DataSource = shiftCatalog.GetNames(23);
        cboSlot23.SelectedIndex = -1;
        cboSlot24.DataSource = shiftCatalog.GetNames(24);
        cboSlot24.SelectedIndex = -1;
    }

    /// <summary>
    /// btnOk has DialogResult.OK, so a click closes the form unless the handler sets DialogResult
    /// back to None, which each failure path does. The text is split on commas, and each part is
    /// split on '-'. One piece is a single number; otherwise the first and last pieces are the
    /// bounds and any middle pieces are ignored. For example, "3,5-7" calls AddEntries(3,3) and
    /// then AddEntries(5,7).
    /// </summary>
    private void btnOk_Click(object sender, EventArgs e)
    {
        var array = txtNote.Text.Split(new[]
        {
            ','
        });
        for (int i = 0; i < array.Length; i++)
        {
            // Both bounds start at 0. AddEntries ignores a range that has a zero bound, so "0" or
            // "0-5" parses but adds nothing.
            short num = 0;
            short num2 = 0;
            var array2 = array[i].Split(new[]
            {
                '-'
            });
            // An empty part, such as the one after a trailing comma in "3,", reaches this branch
            // and fails to parse. A leading minus sign also splits off an empty first piece, so
            // negative numbers are always rejected.
            if (array2.Length == 1)
            {
                if (TryParseNumber(array2[0].Trim(), out num))
                {
                    num2 = num;
                }
                else
                {
                    MessageBoxHelper.Show(this, FormStartPosition.CenterParent, "Bitte überprüfen Sie Ihre Angaben zum Thema Mitarbeiter.", "Gültigkeitsprüfung", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    // Setting None cancels the close triggered by the button's DialogResult.
                    // Clearing the list discards entries already added for earlier parts of the
                    // text.
                    base.DialogResult = DialogResult.None;
                    entries.Clear();
                    return;
                }
            }
            else if (TryParseNumber(array2[0].Trim(), out num))
            {
                // The last piece is not trimmed, but short.TryParse with its default style accepts
                // leading and trailing spaces, so "5 - 7" still yields 5 and 7.
                if (!TryParseNumber(array2[array2.Length - 1], out num2))
                {
                    MessageBoxHelper.Show(this, FormStartPosition.CenterParent, "Bitte überprüfen Sie Ihre Angaben zum Thema Mitarbeiter.", "Gültigkeitsprüfung", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    base.DialogResult = DialogResult.None;
                    entries.Clear();
                    return;
                }
            }
            else
            {
                MessageBoxHelper.Show(this, FormStartPosition.CenterParent, "Bitte überprüfen Sie Ihre Angaben zum Thema Mitarbeiter.", "Gültigkeitsprüfung", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                base.DialogResult = DialogResult.None;
                entries.Clear();
                return;
            }
            // This runs once per comma-separated part. Entries therefore collect in text order,
            // and a number listed twice produces its 24 entries twice.
            AddEntries(num, num2);
        }
        // The overlap test reads the current drop-down selections, not the parsed numbers. It runs
        // only after every part has been expanded, and on failure all those entries are cleared
        // again.
        if (options == ScheduleOptions.LightbarFahrplan && !HasNoOverlaps())
        {
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, "Überlappende Zeiten!", "Gültigkeitsprüfung", MessageBoxButtons.OK, MessageBoxIcon.Error);
            base.DialogResult = DialogResult.None;
            entries.Clear();
        }
    }

    /// <summary>
    /// Resetting SelectedIndex in code does not raise SelectionChangeCommitted. Emptying the text
    /// does raise TextChanged, but at that moment the selections are not yet cleared, so
    /// UpdateButtons is called again at the end to reflect the final state.
    /// </summary>
    private void btnClear_Click(object sender, EventArgs e)
    {
        txtNote.Text = string.Empty;
        cboSlot1.SelectedIndex = -1;
        cboSlot2.SelectedIndex = -1;
        cboSlot3.SelectedIndex = -1;
        cboSlot4.SelectedIndex = -1;
        cboSlot5.SelectedIndex = -1;
        cboSlot6.SelectedIndex = -1;
        cboSlot7.SelectedIndex = -1;
        cboSlot8.SelectedIndex = -1;
        cboSlot9.SelectedIndex = -1;
        cboSlot10.SelectedIndex = -1;
        cboSlot11.SelectedIndex = -1;
        cboSlot12.SelectedIndex = -1;
        cboSlot13.SelectedIndex = -1;
        cboSlot14.SelectedIndex = -1;
        cboSlot15.SelectedIndex = -1;
        cboSlot16.SelectedIndex = -1;
        cboSlot17.SelectedIndex = -1;
        cboSlot18.SelectedIndex = -1;
        cboSlot19.SelectedIndex = -1;
        cboSlot20.SelectedIndex = -1;
        cboSlot21.SelectedIndex = -1;
        cboSlot22.SelectedIndex = -1;
        cboSlot23.SelectedIndex = -1;
        cboSlot24.SelectedIndex = -1;
        txtNote.Focus();
        UpdateButtons();
    }

    private void txtNote_TextChanged(object sender, EventArgs e)
    {
        UpdateButtons();
    }

    /// <summary>
    /// All 24 lists share this handler. It fires only for a choice the user makes, never for the
    /// resets done in Load, Clear or Extra.
    /// </summary>
    private void cboSlot_SelectionChangeCommitted(object sender, EventArgs e)
    {
        UpdateButtons();
    }

    /// <summary>
    /// The modal ScheduleDialog is disposed by the using block. The lists are rebuilt only when it
    /// returns OK and WasSaved is true; any other outcome leaves the catalog, the lists and the
    /// flag untouched.
    /// </summary>
    private void btnExtra_Click(object sender, EventArgs e)
    {
        using (ScheduleDialog dialog = new ScheduleDialog())
        {
            if (dialog.ShowDialog(this) == DialogResult.OK && dialog.WasSaved())
            {
                // The new catalog must be assigned before the lists are rebound, because every
                // GetNames call below reads from it.
                shiftCatalog = new ShiftCatalog();
                // Assigning DataSource resets the selection, so each slot's chosen name is read
                // first and restored afterwards. The selection is kept by name, and a name that is
                // no longer listed leaves the slot without a choice.
                string selectedName = cboSlot1.SelectedIndex > -1 ? cboSlot1.Text : null;
                cboSlot1.DataSource = shiftCatalog.GetNames(1);
                cboSlot1.SelectedIndex = selectedName == null ? -1 : cboSlot1.FindStringExact(selectedName);
                selectedName = cboSlot2.SelectedIndex > -1 ? cboSlot2.Text : null;
                cboSlot2.DataSource = shiftCatalog.GetNames(2);
                cboSlot2.SelectedIndex = selectedName == null ? -1 : cboSlot2.FindStringExact(selectedName);
                selectedName = cboSlot3.SelectedIndex > -1 ? cboSlot3.Text : null;
                cboSlot3.DataSource = shiftCatalog.GetNames(3);
                cboSlot3.SelectedIndex = selectedName == null ? -1 : cboSlot3.FindStringExact(selectedName);
                selectedName = cboSlot4.SelectedIndex > -1 ? cboSlot4.Text : null;
                cboSlot4.DataSource = shiftCatalog.GetNames(4);
                cboSlot4.SelectedIndex = selectedName == null ? -1 : cboSlot4.FindStringExact(selectedName);
                selectedName = cboSlot5.SelectedIndex > -1 ? cboSlot5.Text : null;
                cboSlot5.DataSource = shiftCatalog.GetNames(5);
                cboSlot5.SelectedIndex = selectedName == null ? -1 : cboSlot5.FindStringExact(selectedName);
                selectedName = cboSlot6.SelectedIndex > -1 ? cboSlot6.Text : null;
                cboSlot6.DataSource = shiftCatalog.GetNames(6);
                cboSlot6.SelectedIndex = selectedName == null ? -1 : cboSlot6.FindStringExact(selectedName);
                selectedName = cboSlot7.SelectedIndex > -1 ? cboSlot7.Text : null;
                cboSlot7.DataSource = shiftCatalog.GetNames(7);
                cboSlot7.SelectedIndex = selectedName == null ? -1 : cboSlot7.FindStringExact(selectedName);
                selectedName = cboSlot8.SelectedIndex > -1 ? cboSlot8.Text : null;
                cboSlot8.DataSource = shiftCatalog.GetNames(8);
                cboSlot8.SelectedIndex = selectedName == null ? -1 : cboSlot8.FindStringExact(selectedName);
                selectedName = cboSlot9.SelectedIndex > -1 ? cboSlot9.Text : null;
                cboSlot9.DataSource = shiftCatalog.GetNames(9);
                cboSlot9.SelectedIndex = selectedName == null ? -1 : cboSlot9.FindStringExact(selectedName);
                selectedName = cboSlot10.SelectedIndex > -1 ? cboSlot10.Text : null;
                cboSlot10.DataSource = shiftCatalog.GetNames(10);
                cboSlot10.SelectedIndex = selectedName == null ? -1 : cboSlot10.FindStringExact(selectedName);
                selectedName = cboSlot11.SelectedIndex > -1 ? cboSlot11.Text : null;
                cboSlot11.DataSource = shiftCatalog.GetNames(11);
                cboSlot11.SelectedIndex = selectedName == null ? -1 : cboSlot11.FindStringExact(selectedName);
                selectedName = cboSlot12.SelectedIndex > -1 ? cboSlot12.Text : null;
                cboSlot12.DataSource = shiftCatalog.GetNames(12);
                cboSlot12.SelectedIndex = selectedName == null ? -1 : cboSlot12.FindStringExact(selectedName);
                selectedName = cboSlot13.SelectedIndex > -1 ? cboSlot13.Text : null;
                cboSlot13.DataSource = shiftCatalog.GetNames(13);
                cboSlot13.SelectedIndex = selectedName == null ? -1 : cboSlot13.FindStringExact(selectedName);
                selectedName = cboSlot14.SelectedIndex > -1 ? cboSlot14.Text : null;
                cboSlot14.DataSource = shiftCatalog.GetNames(14);
                cboSlot14.SelectedIndex = selectedName == null ? -1 : cboSlot14.FindStringExact(selectedName);
                selectedName = cboSlot15.SelectedIndex > -1 ? cboSlot15.Text : null;
                cboSlot15.DataSource = shiftCatalog.GetNames(15);
                cboSlot15.SelectedIndex = selectedName == null ? -1 : cboSlot15.FindStringExact(selectedName);
                selectedName = cboSlot16.SelectedIndex > -1 ? cboSlot16.Text : null;
                cboSlot16.DataSource = shiftCatalog.GetNames(16);
                cboSlot16.SelectedIndex = selectedName == null ? -1 : cboSlot16.FindStringExact(selectedName);
                selectedName = cboSlot17.SelectedIndex > -1 ? cboSlot17.Text : null;
                cboSlot17.DataSource = shiftCatalog.GetNames(17);
                cboSlot17.SelectedIndex = selectedName == null ? -1 : cboSlot17.FindStringExact(selectedName);
                selectedName = cboSlot18.SelectedIndex > -1 ? cboSlot18.Text : null;
                cboSlot18.DataSource = shiftCatalog.GetNames(18);
                cboSlot18.SelectedIndex = selectedName == null ? -1 : cboSlot18.FindStringExact(selectedName);
                selectedName = cboSlot19.SelectedIndex > -1 ? cboSlot19.Text : null;
                cboSlot19.DataSource = shiftCatalog.GetNames(19);
                cboSlot19.SelectedIndex = selectedName == null ? -1 : cboSlot19.FindStringExact(selectedName);
                selectedName = cboSlot20.SelectedIndex > -1 ? cboSlot20.Text : null;
                cboSlot20.DataSource = shiftCatalog.GetNames(20);
                cboSlot20.SelectedIndex = selectedName == null ? -1 : cboSlot20.FindStringExact(selectedName);
                selectedName = cboSlot21.SelectedIndex > -1 ? cboSlot21.Text : null;
                cboSlot21.DataSource = shiftCatalog.GetNames(21);
                cboSlot21.SelectedIndex = selectedName == null ? -1 : cboSlot21.FindStringExact(selectedName);
                selectedName = cboSlot22.SelectedIndex > -1 ? cboSlot22.Text : null;
                cboSlot22.DataSource = shiftCatalog.GetNames(22);
                cboSlot22.SelectedIndex = selectedName == null ? -1 : cboSlot22.FindStringExact(selectedName);
                selectedName = cboSlot23.SelectedIndex > -1 ? cboSlot23.Text : null;
                cboSlot23.DataSource = shiftCatalog.GetNames(23);
                cboSlot23.SelectedIndex = selectedName == null ? -1 : cboSlot23.FindStringExact(selectedName);
                selectedName = cboSlot24.SelectedIndex > -1 ? cboSlot24.Text : null;
                cboSlot24.DataSource = shiftCatalog.GetNames(24);
                cboSlot24.SelectedIndex = selectedName == null ? -1 : cboSlot24.FindStringExact(selectedName);
                // UpdateButtons is not called here, so the button states stay as they were even
                // when a previously chosen name could not be found again.
                dataReplaced = true;
            }
        }
    }

    /// <summary>
    /// Opens the help window without blocking, owned by this form, only when none is open, so
    /// repeated clicks never stack windows. It uses this form's caption as its title and shows at
    /// 400 by 300.
    /// </summary>
    private void btnHelp_Click(object sender, EventArgs e)
    {
        if (previewForm == null)
        {
            previewForm = new PreviewForm(Text, UiResources.TextResource16(), new Size(400, 300), PreviewForm.PreviewMode.Normal);
            previewForm.FormClosed += previewForm_FormClosed;
            previewForm.Show(this);
        }
    }

    /// <summary>
    /// Dropping the reference lets the next help click open a new window.
    /// </summary>
    private void previewForm_FormClosed(object sender, FormClosedEventArgs e)
    {
        previewForm = null;
    }

    /// <summary>
    /// Builds the time windows of every selected slot and compares each pair once, returning false
    /// at the first pair where GetOverlap returns something other than null. Unselected slots
    /// contribute nothing, so zero or one selection always passes.
    /// </summary>
    private bool HasNoOverlaps()
    {
        // The capacity is only a hint. Each slot can add two windows, so the list can grow to 48.
        var list = new List<TimeWindow>(24);
        if (cboSlot1.SelectedIndex > -1)
        {
            // The list's SelectedIndex is passed straight to GetEntry. This relies on GetNames and
            // GetEntry using the same order for a slot.
            AddTimeWindows(1, cboSlot1.SelectedIndex, list);
        }
        if (cboSlot2.SelectedIndex > -1)
        {
            AddTimeWindows(2, cboSlot2.SelectedIndex, list);
        }
        if (cboSlot3.SelectedIndex > -1)
        {
            AddTimeWindows(3, cboSlot3.SelectedIndex, list);
        }
        if (cboSlot4.SelectedIndex > -1)
        {
            AddTimeWindows(4, cboSlot4.SelectedIndex, list);
        }
        if (cboSlot5.SelectedIndex > -1)
        {
            AddTimeWindows(5, cboSlot5.SelectedIndex, list);
        }
        if (cboSlot6.SelectedIndex > -1)
        {
            AddTimeWindows(6, cboSlot6.SelectedIndex, list);
        }
        if (cboSlot7.SelectedIndex > -1)
        {
            AddTimeWindows(7, cboSlot7.SelectedIndex, list);
        }
        if (cboSlot8.SelectedIndex > -1)
        {
            AddTimeWindows(8, cboSlot8.SelectedIndex, list);
        }
        if (cboSlot9.SelectedIndex > -1)
        {
            AddTimeWindows(9, cboSlot9.SelectedIndex, list);
        }
        if (cboSlot10.SelectedIndex > -1)
        {
            AddTimeWindows(10, cboSlot10.SelectedIndex, list);
        }
        if (cboSlot11.SelectedIndex > -1)
        {
            AddTimeWindows(11, cboSlot11.SelectedIndex, list);
        }
        if (cboSlot12.SelectedIndex > -1)
        {
            AddTimeWindows(12, cboSlot12.SelectedIndex, list);
        }
        if (cboSlot13.SelectedIndex > -1)
        {
            AddTimeWindows(13, cboSlot13.SelectedIndex, list);
        }
        if (cboSlot14.SelectedIndex > -1)
        {
            AddTimeWindows(14, cboSlot14.SelectedIndex, list);
        }
        if (cboSlot15.SelectedIndex > -1)
        {
            AddTimeWindows(15, cboSlot15.SelectedIndex, list);
        }
        if (cboSlot16.SelectedIndex > -1)
        {
            AddTimeWindows(16, cboSlot16.SelectedIndex, list);
        }
        if (cboSlot17.SelectedIndex > -1)
        {
            AddTimeWindows(17, cboSlot17.SelectedIndex, list);
        }
        if (cboSlot18.SelectedIndex > -1)
        {
            AddTimeWindows(18, cboSlot18.SelectedIndex, list);
        }
        if (cboSlot19.SelectedIndex > -1)
        {
            AddTimeWindows(19, cboSlot19.SelectedIndex, list);
        }
        if (cboSlot20.SelectedIndex > -1)
        {
            AddTimeWindows(20, cboSlot20.SelectedIndex, list);
        }
        if (cboSlot21.SelectedIndex > -1)
        {
            AddTimeWindows(21, cboSlot21.SelectedIndex, list);
        }
        if (cboSlot22.SelectedIndex > -1)
        {
            AddTimeWindows(22, cboSlot22.SelectedIndex, list);
        }
        if (cboSlot23.SelectedIndex > -1)
        {
            AddTimeWindows(23, cboSlot23.SelectedIndex, list);
        }
        if (cboSlot24.SelectedIndex > -1)
        {
            AddTimeWindows(24, cboSlot24.SelectedIndex, list);
        }
        // A nested loop with j starting at i + 1 checks each unordered pair exactly once. With n
        // windows that is n(n-1)/2 calls, or 1128 at most for 48 windows.
        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            for (int j = i + 1; j < count; j++)
            {
                if (TimeFormatter.GetOverlap(list[i], list[j]) != null)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Converts a catalog entry's start and its length in minutes into one or two windows within a
    /// single day. The Hours part of the summed time drops whole days, so an end past midnight
    /// wraps around. For example, 22:00 plus 240 minutes gives an end of 02:00, and from &lt; to
    /// fails. That produces [22:00, 24:00) and [00:00, 02:00).
    /// </summary>
    private void AddTimeWindows(short slot, int index, List<TimeWindow> windows)
    {
        var entry = shiftCatalog.GetEntry(slot, index);
        var t = entry.Start;
        var value = new TimeSpan(0, entry.Minutes, 0);
        var t2 = t + value;

        var from = new TimeOfDay((byte)entry.Start.Hours, (byte)entry.Start.Minutes, 0);
        var to = new TimeOfDay((byte)t2.Hours, (byte)t2.Minutes, 0);
        if (from < to)
        {
            windows.Add(new TimeWindow(from, to));
            return;
        }
        // A length of zero, or of exactly 24 hours, also ends up here, because from equals to.
        // Such an entry yields its start up to 24:00, plus 00:00 up to its start.
        windows.Add(new TimeWindow(from, new TimeOfDay(24, 0, 0)));
        from = new TimeOfDay(0, 0, 0);
        // An entry ending exactly at midnight, such as 20:00 plus 240 minutes, gives to = 00:00.
        // This check keeps it at the single window [20:00, 24:00) instead of adding an empty
        // second window.
        if (from != to)
        {
            windows.Add(new TimeWindow(from, to));
        }
    }

    /// <summary>
    /// Values outside the short range, from -32768 to 32767, or anything that is not an integer,
    /// make this return false, and that triggers the validation message.
    /// </summary>
    private bool TryParseNumber(string text, out short number)
    {
        return short.TryParse(text, out number);
    }

    /// <summary>
    /// Adds 24 entries for each number from first to last, one per slot, using each list's
    /// displayed text. An unselected list contributes an entry with its empty text. "1-3" adds 72
    /// entries. A zero bound adds nothing, and so does first greater than last, because the loop
    /// never runs.
    /// </summary>
    private void AddEntries(short first, short last)
    {
        if (first == 0 || last == 0)
        {
            return;
        }
        // num += 1 wraps from 32767 to -32768 in the default unchecked context. The num >= first
        // test ends the loop there, so a range ending at 32767 does not loop forever.
        for (short num = first; num <= last && num >= first; num += 1)
        {
            entries.Add(new SlotEntry(num, 1, cboSlot1.Text));
            entries.Add(new SlotEntry(num, 2, cboSlot2.Text));
            entries.Add(new SlotEntry(num, 3, cboSlot3.Text));
            entries.Add(new SlotEntry(num, 4, cboSlot4.Text));
            entries.Add(new SlotEntry(num, 5, cboSlot5.Text));
            entries.Add(new SlotEntry(num, 6, cboSlot6.Text));
            entries.Add(new SlotEntry(num, 7, cboSlot7.Text));
            entries.Add(new SlotEntry(num, 8, cboSlot8.Text));
            entries.Add(new SlotEntry(num, 9, cboSlot9.Text));
            entries.Add(new SlotEntry(num, 10, cboSlot10.Text));
            entries.Add(new SlotEntry(num, 11, cboSlot11.Text));
            entries.Add(new SlotEntry(num, 12, cboSlot12.Text));
            entries.Add(new SlotEntry(num, 13, cboSlot13.Text));
            entries.Add(new SlotEntry(num, 14, cboSlot14.Text));
            entries.Add(new SlotEntry(num, 15, cboSlot15.Text));
            entries.Add(new SlotEntry(num, 16, cboSlot16.Text));
            entries.Add(new SlotEntry(num, 17, cboSlot17.Text));
            entries.Add(new SlotEntry(num, 18, cboSlot18.Text));
            entries.Add(new SlotEntry(num, 19, cboSlot19.Text));
            entries.Add(new SlotEntry(num, 20, cboSlot20.Text));
            entries.Add(new SlotEntry(num, 21, cboSlot21.Text));
            entries.Add(new SlotEntry(num, 22, cboSlot22.Text));
            entries.Add(new SlotEntry(num, 23, cboSlot23.Text));
            entries.Add(new SlotEntry(num, 24, cboSlot24.Text));
        }
    }

    /// <summary>
    /// Clear is enabled when the text is not blank or any slot has a selection. OK is enabled only
    /// when both are true, so the user cannot confirm with only numbers or only names.
    /// </summary>
    private void UpdateButtons()
    {
        if (txtNote.Text.Trim().Length > 0)
        {
            btnClear.Enabled = true;
        }
        else if (cboSlot1.SelectedIndex == -1 && cboSlot2.SelectedIndex == -1 && cboSlot3.SelectedIndex == -1 && cboSlot4.SelectedIndex == -1 && cboSlot5.SelectedIndex == -1 && cboSlot6.SelectedIndex == -1 && cboSlot7.SelectedIndex == -1 && cboSlot8.SelectedIndex == -1 && cboSlot9.SelectedIndex == -1 && cboSlot10.SelectedIndex == -1 && cboSlot11.SelectedIndex == -1 && cboSlot12.SelectedIndex == -1 && cboSlot13.SelectedIndex == -1 && cboSlot14.SelectedIndex == -1 && cboSlot15.SelectedIndex == -1 && cboSlot16.SelectedIndex == -1 && cboSlot17.SelectedIndex == -1 && cboSlot18.SelectedIndex == -1 && cboSlot19.SelectedIndex == -1 && cboSlot20.SelectedIndex == -1 && cboSlot21.SelectedIndex == -1 && cboSlot22.SelectedIndex == -1 && cboSlot23.SelectedIndex == -1 && cboSlot24.SelectedIndex == -1)
        {
            btnClear.Enabled = false;
        }
        else
        {
            btnClear.Enabled = true;
        }
        if (txtNote.Text.Trim().Length > 0 && (cboSlot1.SelectedIndex != -1 || cboSlot2.SelectedIndex != -1 || cboSlot3.SelectedIndex != -1 || cboSlot4.SelectedIndex != -1 || cboSlot5.SelectedIndex != -1 || cboSlot6.SelectedIndex != -1 || cboSlot7.SelectedIndex != -1 || cboSlot8.SelectedIndex != -1 || cboSlot9.SelectedIndex != -1 || cboSlot10.SelectedIndex != -1 || cboSlot11.SelectedIndex != -1 || cboSlot12.SelectedIndex != -1 || cboSlot13.SelectedIndex != -1 || cboSlot14.SelectedIndex != -1 || cboSlot15.SelectedIndex != -1 || cboSlot16.SelectedIndex != -1 || cboSlot17.SelectedIndex != -1 || cboSlot18.SelectedIndex != -1 || cboSlot19.SelectedIndex != -1 || cboSlot20.SelectedIndex != -1 || cboSlot21.SelectedIndex != -1 || cboSlot22.SelectedIndex != -1 || cboSlot23.SelectedIndex != -1 || cboSlot24.SelectedIndex != -1))
        {
            btnOk.Enabled = true;
            return;
        }
        btnOk.Enabled = false;
    }

    /// <summary>
    /// Writes each range as "min", or as "min-max" when the two differ, joined by commas with no
    /// spaces. This is the same format btnOk_Click parses back. Ranges (1,1) and (4,6) give
    /// "1,4-6", and an empty array leaves the text box empty.
    /// </summary>
    private void FillRangeText()
    {
        var stringBuilder = new StringBuilder(128);
        int num = ranges.Length;
        for (int i = 0; i < num; i++)
        {
            IntRange range = ranges[i];
            if (i == 0)
            {
                if (range.Minimum == range.Maximum)
                {
                    stringBuilder.Append(range.Minimum);
                }
                else
                {
                    stringBuilder.Append(range.Minimum + "-" + range.Maximum);
                }
            }
            else
            {
                stringBuilder.Append(",");
                if (range.Minimum == range.Maximum)
                {
                    stringBuilder.Append(range.Minimum);
                }
                else
                {
                    stringBuilder.Append(range.Minimum + "-" + range.Maximum);
                }
            }
        }
        txtNote.Text = stringBuilder.ToString();
    }

    /// <summary>
    /// Releases the components container only when disposing is true and the container exists, and
    /// then always lets the base form dispose its controls.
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
    /// Lays out four columns of six labelled lists with the text box across the top and the buttons
    /// on the right. Every list uses DropDownList, so only catalog names can be chosen. All lists
    /// share one commit handler. OK is also the AcceptButton, so Enter runs btnOk_Click. OK and
    /// Clear both start disabled.
    /// </summary>
    private void InitializeComponent()
    {
        txtNote = new TextBox();
        cboSlot1 = new ComboBox();
        lblNote = new Label();
        lblSlot1 = new Label();
        lblSlot2 = new Label();
        cboSlot2 = new ComboBox();
        lblSlot3 = new Label();
        cboSlot3 = new ComboBox();
        lblSlot4 = new Label();
        cboSlot4 = new ComboBox();
        lblSlot5 = new Label();
        cboSlot5 = new ComboBox();
        lblSlot6 = new Label();
        cboSlot6 = new ComboBox();
        btnOk = new Button();
        btnClear = new Button();
        btnHelp = new Button();
        btnExtra = new Button();
        lblSlots = new Label();
        lblSlot12 = new Label();
        cboSlot12 = new ComboBox();
        lblSlot11 = new Label();
        cboSlot11 = new ComboBox();
        lblSlot10 = new Label();
        cboSlot10 = new ComboBox();
        lblSlot9 = new Label();
        cboSlot9 = new ComboBox();
        lblSlot8 = new Label();
        cboSlot8 = new ComboBox();
        lblSlot7 = new Label();
        cboSlot7 = new ComboBox();
        lblSlot18 = new Label();
        cboSlot18 = new ComboBox();
        lblSlot17 = new Label();
        cboSlot17 = new ComboBox();
        lblSlot16 = new Label();
        cboSlot16 = new ComboBox();
        lblSlot15 = new Label();
        cboSlot15 = new ComboBox();
        lblSlot14 = new Label();
        cboSlot14 = new ComboBox();
        lblSlot13 = new Label();
        cboSlot13 = new ComboBox();
        lblSlot24 = new Label();
        cboSlot24 = new ComboBox();
        lblSlot23 = new Label();
        cboSlot23 = new ComboBox();
        lblSlot22 = new Label();
        cboSlot22 = new ComboBox();
        lblSlot21 = new Label();
        cboSlot21 = new ComboBox();
        lblSlot20 = new Label();
        cboSlot20 = new ComboBox();
        lblSlot19 = new Label();
        cboSlot19 = new ComboBox();
        base.SuspendLayout();
        txtNote.Location = new Point(15, 25);
        txtNote.Name = "txtHinweis";
        txtNote.Size = new Size(834, 20);
        txtNote.TabIndex = 0;
        txtNote.TextChanged += txtNote_TextChanged;
        cboSlot1.DropDownStyle = ComboBoxStyle.DropDownList;
        cboSlot1.FormattingEnabled = true;
        cboSlot1.Location = new Point(15, 116);
        cboSlot1.MaxDropDownItems = 24;
        cboSlot1.Name = "cboMontag";
        cboSlot1.Size = new Size(183, 21);
        cboSlot1.TabIndex = 1;
        cboSlot1.SelectionChangeCommitted += cboSlot_SelectionChangeCommitted;
        lblNote.AutoSize = true;
        lblNote.Location = new Point(12, 9);
        lblNote.Name = "lblHinweis";
        lblNote.Size = new Size(164, 13);
        lblNote.TabIndex = 10;
        lblNote.Text = "Eintrag für &Rahmenabsprache:";
        lblSlot1.AutoSize = true;
        lblSlot1.Location = new Point(12, 100);
        lblSlot1.Name = "lblMontag";
        lblSlot1.Size = new Size(51, 13);
        lblSlot1.TabIndex = 11;
        lblSlot1.Text = "&Montag:";
        lblSlot2.AutoSize = true;
        lblSlot2.Location = new Point(12, 144);
        lblSlot2.Name = "lblDienstag";
        lblSlot2.Size = new Size(51, 13);
        lblSlot2.TabIndex = 12;
        lblSlot2.Text = "&Dienstag:";
        cboSlot2.DropDownStyle = ComboBoxStyle.DropDownList;
        cboSlot2.FormattingEnabled = true;
        cboSlot2.Location = new Point(15, 160);
        cboSlot2.MaxDropDownItems = 24;
        cboSlot2.Name = "cboDienstag";
        cboSlot2.Size = new Size(183, 21);
        cboSlot2.TabIndex = 2;
        cboSlot2.SelectionChangeCommitted += cboSlot_SelectionChangeCommitted;
        lblSlot3.AutoSize = true;
        lblSlot3.Location = new Point(12, 187);
        lblSlot3.Name = "lblMittwoch";
        lblSlot3.Size = new Size(51, 13);
        lblSlot3.TabIndex = 13;
        lblSlot3.Text = "M&ittwoch:";
        cboSlot3.DropDownStyle = ComboBoxStyle.DropDownList;
        cboSlot3.FormattingEnabled = true;
        cboSlot3.Location = new Point(15, 203);
        cboSlot3.MaxDropDownItems = 24;
        cboSlot3.Name = "cboMittwoch";
        cboSlot3.Size = new Size(183, 21);
        cboSlot3.TabIndex = 3;
        cboSlot3.SelectionChangeCommitted += cboSlot_SelectionChangeCommitted;
        lblSlot4.AutoSize = true;
        lblSlot4.Location = new Point(12, 232);
        lblSlot4.Name = "lblDonnerstag";
        lblSlot4.Size = new Size(51, 13);
        lblSlot4.TabIndex = 14;
        lblSlot4.Text = "D&onnerstag:";
        cboSlot4.DropDownStyle = ComboBoxStyle.DropDownList;
        cboSlot4.FormattingEnabled = true;
        cboSlot4.Location = new Point(15, 248);
        cboSlot4.MaxDropDownItems = 24;
        cboSlot4.Name = "cboDonnerstag";
        cboSlot4.Size = new Size(183, 21);
        cboSlot4.TabIndex = 4;
        cboSlot4.SelectionChangeCommitted += cboSlot_SelectionChangeCommitted;
        lblSlot5.AutoSize = true;
        lblSlot5.Location = new Point(12, 276);
        lblSlot5.Name = "lblFreitag";
        lblSlot5.Size = new Size(51, 13);
        lblSlot5.TabIndex = 15;
        lblSlot5.Text = "&Freitag:";
        cboSlot5.DropDownStyle = ComboBoxStyle.DropDownList;
        cboSlot5.FormattingEnabled = true;
        cboSlot5.Location = new Point(15, 292);
        cboSlot5.MaxDropDownItems = 24;
        cboSlot5.Name = "cboFreitag";
        cboSlot5.Size = new Size(183, 21);
        cboSlot5.TabIndex = 5;
        cboSlot5.SelectionChangeCommitted += cboSlot_SelectionChangeCommitted;
        lblSlot6.AutoSize = true;
        lblSlot6.Location = new Point(12, 320);
        lblSlot6.Name = "lblSamstag";
        lblSlot6.Size = new Size(51, 13);
        lblSlot6.TabIndex = 16;
        lblSlot6.Text = "Samstag:";
        cboSlot6.DropDownStyle = ComboBoxStyle.DropDownList;
        cboSlot6.FormattingEnabled = true;
        cboSlot6.Location = new Point(15, 336);
        cboSlot6.MaxDropDownItems = 24;
        cboSlot6.Name = "cboSamstag";
        cboSlot6.Size = new Size(183, 21);
        cboSlot6.TabIndex = 6;
        cboSlot6.SelectionChangeCommitted += cboSlot_SelectionChangeCommitted;
        btnOk.DialogResult = DialogResult.OK;
        btnOk.Enabled = false;
        btnOk.Location = new Point(881, 203);
        btnOk.Name = "cmdOK";
        btnOk.Size = new Size(65, 37);
        btnOk.TabIndex = 27;
        btnOk.Text = "&OK";
        btnOk.UseVisualStyleBackColor = true;
        btnOk.Click += btnOk_Click;
        btnClear.Enabled = false;
        btnClear.Location = new Point(881, 103);
        btnClear.Name = "cmdNoVacation";
        btnClear.Size = new Size(65, 22);
        btnClear.TabIndex = 25;
        btnClear.Text = "Inaktiv";
        btnClear.UseVisualStyleBackColor = true;
        btnClear.Click += btnClear_Click;
        btnHelp.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
        btnHelp.Location = new Point(906, 315);
        btnHelp.Name = "cmdHilfe";
        btnHelp.Size = new Size(40, 35);
        btnHelp.TabIndex = 28;
        btnHelp.Text = "&?";
        btnHelp.UseVisualStyleBackColor = true;
        btnHelp.Click += btnHelp_Click;
        btnExtra.Location = new Point(881, 131);
        btnExtra.Name = "cmdExtra";
        btnExtra.Size = new Size(65, 66);
        btnExtra.TabIndex = 26;
        btnExtra.Text = "E&xtra >     >    >>";
        btnExtra.UseVisualStyleBackColor = true;
        btnExtra.Click += btnExtra_Click;
        lblSlots.AutoSize = true;
        lblSlots.Location = new Point(12, 76);
        lblSlots.Name = "lblWochenplan";
        lblSlots.Size = new Size(171, 13);
        lblSlots.TabIndex = 18;
        lblSlots.Text = "Eintrag für &Belegungsplan/Schicht:";
        lblSlot12.AutoSize = true;
        lblSlot12.Location = new Point(232, 320);
        lblSlot12.Name = "lblSonntag";
        lblSlot12.Size = new Size(57, 13);
        lblSlot12.TabIndex = 30;
        lblSlot12.Text = "S&onntag:";
        cboSlot12.DropDownStyle = ComboBoxStyle.DropDownList;
        cboSlot12.FormattingEnabled = true;
        cboSlot12.Location = new Point(235, 336);
        cboSlot12.MaxDropDownItems = 24;
        cboSlot12.Name = "cboSonntag";
        cboSlot12.Size = new Size(183, 21);
        cboSlot12.TabIndex = 12;
        cboSlot12.SelectionChangeCommitted += cboSlot_SelectionChangeCommitted;
        lblSlot11.AutoSize = true;
        lblSlot11.Location = new Point(232, 276);
        lblSlot11.Name = "lblDonnerstag2";
        lblSlot11.Size = new Size(57, 13);
        lblSlot11.TabIndex = 29;
        lblSlot11.Text = "&Donnerstag:";
        cboSlot11.DropDownStyle = ComboBoxStyle.DropDownList;
        cboSlot11.FormattingEnabled = true;
        cboSlot11.Location = new Point(235, 292);
        cboSlot11.MaxDropDownItems = 24;
        cboSlot11.Name = "cboDonnerstag2";
        cboSlot11.Size = new Size(183, 21);
        cboSlot11.TabIndex = 11;
        cboSlot11.SelectionChangeCommitted += cboSlot_SelectionChangeCommitted;
        lblSlot10.AutoSize = true;
        lblSlot10.Location = new Point(232, 232);
        lblSlot10.Name = "lblMittwoch2";
        lblSlot10.Size = new Size(57, 13);
        lblSlot10.TabIndex = 28;
        lblSlot10.Text = "&Mittwoch:";
        cboSlot10.DropDownStyle = ComboBoxStyle.DropDownList;
        cboSlot10.FormattingEnabled = true;
        cboSlot10.Location = new Point(235, 248);
        cboSlot10.MaxDropDownItems = 24;
        cboSlot10.Name = "cboMittwoch2";
        cboSlot10.Size = new Size(183, 21);
        cboSlot10.TabIndex = 10;
        cboSlot10.SelectionChangeCommitted += cboSlot_SelectionChangeCommitted;
        lblSlot9.AutoSize = true;
        lblSlot9.Location = new Point(232, 187);
        lblSlot9.Name = "lblDienstag2";
        lblSlot9.Size = new Size(51, 13);
        lblSlot9.TabIndex = 27;
        lblSlot9.Text = "D&ienstag:";
        cboSlot9.DropDownStyle = ComboBoxStyle.DropDownList;
        cboSlot9.FormattingEnabled = true;
        cboSlot9.Location = new Point(235, 203);
        cboSlot9.MaxDropDownItems = 24;
        cboSlot9.Name = "cboDienstag2";
        cboSlot9.Size = new Size(183, 21);
        cboSlot9.TabIndex = 9;
        cboSlot9.SelectionChangeCommitted += cboSlot_SelectionChangeCommitted;
        lblSlot8.AutoSize = true;
        lblSlot8.Location = new Point(232, 144);
        lblSlot8.Name = "lblMontag2";
        lblSlot8.Size = new Size(51, 13);
        lblSlot8.TabIndex = 26;
        lblSlot8.Text = "&Montag:";
        cboSlot8.DropDownStyle = ComboBoxStyle.DropDownList;
        cboSlot8.FormattingEnabled = true;
        cboSlot8.Location = new Point(235, 160);
        cboSlot8.MaxDropDownItems = 24;
        cboSlot8.Name = "cboMontag2";
        cboSlot8.Size = new Size(183, 21);
        cboSlot8.TabIndex = 8;
        cboSlot8.SelectionChangeCommitted += cboSlot_SelectionChangeCommitted;
        lblSlot7.AutoSize = true;
        lblSlot7.Location = new Point(232, 100);
        lblSlot7.Name = "lblWochenplan2";
        lblSlot7.Size = new Size(51, 13);
        lblSlot7.TabIndex = 25;
        lblSlot7.Text = "W&ochenplan:";
        cboSlot7.DropDownStyle = ComboBoxStyle.DropDownList;
        cboSlot7.FormattingEnabled = true;
        cboSlot7.Location = new Point(235, 116);
        cboSlot7.MaxDropDownItems = 24;
        cboSlot7.Name = "cboWochenplan";
        cboSlot7.Size = new Size(183, 21);
        cboSlot7.TabIndex = 7;
        cboSlot7.SelectionChangeCommitted += cboSlot_SelectionChangeCommitted;
        lblSlot18.AutoSize = true;
        lblSlot18.Location = new Point(450, 320);
        lblSlot18.Name = "lblSonntag2";
        lblSlot18.Size = new Size(57, 13);
        lblSlot18.TabIndex = 42;
        lblSlot18.Text = "S&onntag:";
        cboSlot18.DropDownStyle = ComboBoxStyle.DropDownList;
        cboSlot18.FormattingEnabled = true;
        cboSlot18.Location = new Point(453, 336);
        cboSlot18.MaxDropDownItems = 24;
        cboSlot18.Name = "cboSonntag2";
        cboSlot18.Size = new Size(183, 21);
        cboSlot18.TabIndex = 18;
        cboSlot18.SelectionChangeCommitted += cboSlot_SelectionChangeCommitted;
        lblSlot17.AutoSize = true;
        lblSlot17.Location = new Point(450, 276);
        lblSlot17.Name = "lblDonnerstag3";
        lblSlot17.Size = new Size(57, 13);
        lblSlot17.TabIndex = 41;
        lblSlot17.Text = "D&onnerstag:";
        cboSlot17.DropDownStyle = ComboBoxStyle.DropDownList;
        cboSlot17.FormattingEnabled = true;
        cboSlot17.Location = new Point(453, 292);
        cboSlot17.MaxDropDownItems = 24;
        cboSlot17.Name = "cboDonnerstag3";
        cboSlot17.Size = new Size(183, 21);
        cboSlot17.TabIndex = 17;
        cboSlot17.SelectionChangeCommitted += cboSlot_SelectionChangeCommitted;
        lblSlot16.AutoSize = true;
        lblSlot16.Location = new Point(450, 232);
        lblSlot16.Name = "lblMittwoch3";
        lblSlot16.Size = new Size(57, 13);
        lblSlot16.TabIndex = 40;
        lblSlot16.Text = "M&ittwoch:";
        cboSlot16.DropDownStyle = ComboBoxStyle.DropDownList;
        cboSlot16.FormattingEnabled = true;
        cboSlot16.Location = new Point(453, 248);
        cboSlot16.MaxDropDownItems = 24;
        cboSlot16.Name = "cboMittwoch3";
        cboSlot16.Size = new Size(183, 21);
        cboSlot16.TabIndex = 16;
        cboSlot16.SelectionChangeCommitted += cboSlot_SelectionChangeCommitted;
        lblSlot15.AutoSize = true;
        lblSlot15.Location = new Point(450, 187);
        lblSlot15.Name = "lblDienstag3";
        lblSlot15.Size = new Size(57, 13);
        lblSlot15.TabIndex = 39;
        lblSlot15.Text = "D&ienstag:";
        cboSlot15.DropDownStyle = ComboBoxStyle.DropDownList;
        cboSlot15.FormattingEnabled = true;
        cboSlot15.Location = new Point(453, 203);
        cboSlot15.MaxDropDownItems = 24;
        cboSlot15.Name = "cboDienstag3";
        cboSlot15.Size = new Size(183, 21);
        cboSlot15.TabIndex = 15;
        cboSlot15.SelectionChangeCommitted += cboSlot_SelectionChangeCommitted;
        lblSlot14.AutoSize = true;
        lblSlot14.Location = new Point(450, 144);
        lblSlot14.Name = "lblMontag3";
        lblSlot14.Size = new Size(51, 13);
        lblSlot14.TabIndex = 38;
        lblSlot14.Text = "M&ontag:";
        cboSlot14.DropDownStyle = ComboBoxStyle.DropDownList;
        cboSlot14.FormattingEnabled = true;
        cboSlot14.Location = new Point(453, 160);
        cboSlot14.MaxDropDownItems = 24;
        cboSlot14.Name = "cboMontag3";
        cboSlot14.Size = new Size(183, 21);
        cboSlot14.TabIndex = 14;
        cboSlot14.SelectionChangeCommitted += cboSlot_SelectionChangeCommitted;
        lblSlot13.AutoSize = true;
        lblSlot13.Location = new Point(450, 100);
        lblSlot13.Name = "lblWochenplan3";
        lblSlot13.Size = new Size(51, 13);
        lblSlot13.TabIndex = 37;
        lblSlot13.Text = "W&ochenplan:";
        cboSlot13.DropDownStyle = ComboBoxStyle.DropDownList;
        cboSlot13.FormattingEnabled = true;
        cboSlot13.Location = new Point(453, 116);
        cboSlot13.MaxDropDownItems = 24;
        cboSlot13.Name = "cboWochenplan2";
        cboSlot13.Size = new Size(183, 21);
        cboSlot13.TabIndex = 13;
        cboSlot13.SelectionChangeCommitted += cboSlot_SelectionChangeCommitted;
        lblSlot24.AutoSize = true;
        lblSlot24.Location = new Point(663, 320);
        lblSlot24.Name = "lblSonntag3";
        lblSlot24.Size = new Size(57, 13);
        lblSlot24.TabIndex = 54;
        lblSlot24.Text = "S&onntag:";
        cboSlot24.DropDownStyle = ComboBoxStyle.DropDownList;
        cboSlot24.FormattingEnabled = true;
        cboSlot24.Location = new Point(666, 336);
        cboSlot24.MaxDropDownItems = 24;
        cboSlot24.Name = "cboSonntag3";
        cboSlot24.Size = new Size(183, 21);
        cboSlot24.TabIndex = 24;
        cboSlot24.SelectionChangeCommitted += cboSlot_SelectionChangeCommitted;
        lblSlot23.AutoSize = true;
        lblSlot23.Location = new Point(663, 276);
        lblSlot23.Name = "lblDonnerstag4";
        lblSlot23.Size = new Size(57, 13);
        lblSlot23.TabIndex = 53;
        lblSlot23.Text = "D&onnerstag:";
        cboSlot23.DropDownStyle = ComboBoxStyle.DropDownList;
        cboSlot23.FormattingEnabled = true;
        cboSlot23.Location = new Point(666, 292);
        cboSlot23.MaxDropDownItems = 24;
        cboSlot23.Name = "cboDonnerstag4";
        cboSlot23.Size = new Size(183, 21);
        cboSlot23.TabIndex = 23;
        cboSlot23.SelectionChangeCommitted += cboSlot_SelectionChangeCommitted;
        lblSlot22.AutoSize = true;
        lblSlot22.Location = new Point(663, 232);
        lblSlot22.Name = "lblMittwoch4";
        lblSlot22.Size = new Size(57, 13);
        lblSlot22.TabIndex = 52;
        lblSlot22.Text = "M&ittwoch:";
        cboSlot22.DropDownStyle = ComboBoxStyle.DropDownList;
        cboSlot22.FormattingEnabled = true;
        cboSlot22.Location = new Point(666, 248);
        cboSlot22.MaxDropDownItems = 24;
        cboSlot22.Name = "cboMittwoch4";
        cboSlot22.Size = new Size(183, 21);
        cboSlot22.TabIndex = 22;
        cboSlot22.SelectionChangeCommitted += cboSlot_SelectionChangeCommitted;
        lblSlot21.AutoSize = true;
        lblSlot21.Location = new Point(663, 187);
        lblSlot21.Name = "lblDienstag4";
        lblSlot21.Size = new Size(57, 13);
        lblSlot21.TabIndex = 51;
        lblSlot21.Text = "D&ienstag:";
        cboSlot21.DropDownStyle = ComboBoxStyle.DropDownList;
        cboSlot21.FormattingEnabled = true;
        cboSlot21.Location = new Point(666, 203);
        cboSlot21.MaxDropDownItems = 24;
        cboSlot21.Name = "cboDienstag4";
        cboSlot21.Size = new Size(183, 21);
        cboSlot21.TabIndex = 21;
        cboSlot21.SelectionChangeCommitted += cboSlot_SelectionChangeCommitted;
        lblSlot20.AutoSize = true;
        lblSlot20.Location = new Point(663, 144);
        lblSlot20.Name = "lblMontag4";
        lblSlot20.Size = new Size(57, 13);
        lblSlot20.TabIndex = 50;
        lblSlot20.Text = "M&ontag:";
        cboSlot20.DropDownStyle = ComboBoxStyle.DropDownList;
        cboSlot20.FormattingEnabled = true;
        cboSlot20.Location = new Point(666, 160);
        cboSlot20.MaxDropDownItems = 24;
        cboSlot20.Name = "cboMontag4";
        cboSlot20.Size = new Size(183, 21);
        cboSlot20.TabIndex = 20;
        cboSlot20.SelectionChangeCommitted += cboSlot_SelectionChangeCommitted;
        lblSlot19.AutoSize = true;
        lblSlot19.Location = new Point(663, 100);
        lblSlot19.Name = "lblWochenplan4";
        lblSlot19.Size = new Size(57, 13);
        lblSlot19.TabIndex = 49;
        lblSlot19.Text = "W&ochenplan:";
        cboSlot19.DropDownStyle = ComboBoxStyle.DropDownList;
        cboSlot19.FormattingEnabled = true;
        cboSlot19.Location = new Point(666, 116);
        cboSlot19.MaxDropDownItems = 24;
        cboSlot19.Name = "cboWochenplan3";
        cboSlot19.Size = new Size(183, 21);
        cboSlot19.TabIndex = 19;
        cboSlot19.SelectionChangeCommitted += cboSlot_SelectionChangeCommitted;
        AcceptButton = btnOk;
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(975, 372);
        base.Controls.Add(lblSlot24);
        base.Controls.Add(cboSlot24);
        base.Controls.Add(lblSlot23);
        base.Controls.Add(cboSlot23);
        base.Controls.Add(lblSlot22);
        base.Controls.Add(cboSlot22);
        base.Controls.Add(lblSlot21);
        base.Controls.Add(cboSlot21);
        base.Controls.Add(lblSlot20);
        base.Controls.Add(cboSlot20);
        base.Controls.Add(lblSlot19);
        base.Controls.Add(cboSlot19);
        base.Controls.Add(lblSlot18);
        base.Controls.Add(cboSlot18);
        base.Controls.Add(lblSlot17);
        base.Controls.Add(cboSlot17);
        base.Controls.Add(lblSlot16);
        base.Controls.Add(cboSlot16);
        base.Controls.Add(lblSlot15);
        base.Controls.Add(cboSlot15);
        base.Controls.Add(lblSlot14);
        base.Controls.Add(cboSlot14);
        base.Controls.Add(lblSlot13);
        base.Controls.Add(cboSlot13);
        base.Controls.Add(lblSlot12);
        base.Controls.Add(cboSlot12);
        base.Controls.Add(lblSlot11);
        base.Controls.Add(cboSlot11);
        base.Controls.Add(lblSlot10);
        base.Controls.Add(cboSlot10);
        base.Controls.Add(lblSlot9);
        base.Controls.Add(cboSlot9);
        base.Controls.Add(lblSlot8);
        base.Controls.Add(cboSlot8);
        base.Controls.Add(lblSlot7);
        base.Controls.Add(cboSlot7);
        base.Controls.Add(lblSlots);
        base.Controls.Add(btnExtra);
        base.Controls.Add(btnHelp);
        base.Controls.Add(btnClear);
        base.Controls.Add(btnOk);
        base.Controls.Add(lblSlot6);
        base.Controls.Add(cboSlot6);
        base.Controls.Add(lblSlot5);
        base.Controls.Add(cboSlot5);
        base.Controls.Add(lblSlot4);
        base.Controls.Add(cboSlot4);
        base.Controls.Add(lblSlot3);
        base.Controls.Add(cboSlot3);
        base.Controls.Add(lblSlot2);
        base.Controls.Add(cboSlot2);
        base.Controls.Add(lblSlot1);
        base.Controls.Add(lblNote);
        base.Controls.Add(cboSlot1);
        base.Controls.Add(txtNote);
        FormBorderStyle = FormBorderStyle.FixedToolWindow;
        Name = "frmBelegeMitarbeiter";
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Belegungsplanung / Tagesschicht";
        Load += SlotPickerForm_Load;
        base.ResumeLayout(false);
        base.PerformLayout();
    }
}
