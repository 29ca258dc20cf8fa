using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Grafik;
using Xunit;

/// <summary>
/// The dialogs nothing starts yet: the e-mail address books, the shift definition and slot picker
/// dialogs, the run wizard and the self-drawn controls. Button handlers are called directly; the
/// modal boxes they open are answered by a timer.
/// </summary>
[Collection("Database")]
public class DialogTests
{
    public DialogTests(TestDatabase db)
    {
        // Every test starts on port 3050, like DatabaseTests.
        db.UseServer(db.Password, 3050);
    }

    private static T Get<T>(object target, string name)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            // DeclaredOnly with NonPublic does not see private fields of base classes, so each
            // type up the chain is searched in turn.
            FieldInfo field = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (field != null)
                return (T)field.GetValue(target);
        }
        throw new MissingFieldException(target.GetType().Name, name);
    }

    private static object Call(object target, string name, params object[] args)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            MethodInfo method = t.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly)
                .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
            if (method != null)
                return method.Invoke(target, args);
        }
        throw new MissingMethodException(target.GetType().Name, name);
    }

    private static void Click(object form, string handler)
    {
        // Handlers are called with a null sender.
        Call(form, handler, null, EventArgs.Empty);
    }

    /// <summary>
    /// Plays the steps in order, one on each modal form that opens: a step gets the form and
    /// returns the button to press. The captions of the forms answered are collected.
    /// </summary>
    private static List<string> Answer(params Func<Form, DialogResult>[] steps)
    {
        List<string> seen = new List<string>();
        // A Windows Forms timer ticks on the UI thread. Its ticks are also handled while a modal
        // ShowDialog loop runs, so answers arrive during the blocking Click.
        Timer timer = new Timer { Interval = 50 };
        Form last = null;
        timer.Tick += (s, e) =>
        {
            // The last visible modal form in OpenForms is taken as the topmost.
            Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
            // last keeps a form that stays open from using up a second step.
            if (top == null || top == last)
                return;
            last = top;
            // The number of forms answered so far selects the step.
            DialogResult result = steps[seen.Count](top);
            seen.Add(top.Text);
            // The timer stops before the last click, so no tick runs after the final step.
            if (seen.Count == steps.Length)
                timer.Stop();
            // The form must have a button whose DialogResult is the one returned. Otherwise First
            // throws inside the tick.
            top.Controls.OfType<Button>().First(b => b.DialogResult == result).PerformClick();
        };
        timer.Start();
        // The list fills in later, during the caller's Click. It is read only after that returns.
        return seen;
    }

    private static Func<Form, DialogResult> Press(DialogResult result)
    {
        return f => result;
    }

    [Fact]
    public void RecipientAddedThroughItsDialogIsListedAndDeletedFromTheAddressBook()
    {
        using (AddRecipientForm add = new AddRecipientForm())
        {
            // The spaces around the address are trimmed off in the saved value.
            Get<TextBox>(add, "emailTextBox").Text = " jan.kowal@firma.pl ";
            Get<TextBox>(add, "firstNameTextBox").Text = "Jan";
            Get<TextBox>(add, "lastNameTextBox").Text = "Kowal";
            Click(add, "OnSaveClick");
            Assert.Equal("jan.kowal@firma.pl", add.GetSavedEmail());
        }

        using (RecipientsForm book = new RecipientsForm(null))
        {
            book.Show();
            Assert.True((bool)Call(book, "FillRecipientList"));
            ListView list = Get<ListView>(book, "recipientList");
            ListViewItem item = list.Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == "jan.kowal@firma.pl");
            Assert.Equal("Jan Kowal", item.Text);

            item.Selected = true;
            // Answer is armed before the click, because the click blocks until its confirmation
            // closes.
            List<string> answered = Answer(Press(DialogResult.Yes));
            Click(book, "OnDeleteClick");
            Assert.Single(answered);
            Assert.DoesNotContain(list.Items.Cast<ListViewItem>(), i => i.SubItems[1].Text == "jan.kowal@firma.pl");
            book.Close();
        }
    }

    [Fact]
    public void RecipientEditedThroughItsDialogKeepsTheNewValues()
    {
        string error;
        int affected;
        Assert.True(EmployeeDataAccess.AddRecipient("ewa@firma.pl", "Ewa", "Lis", "", out affected, out error), error);
        using (RecipientEditForm edit = new RecipientEditForm("ewa@firma.pl", "Ewa", "Lis", ""))
        {
            Get<TextBox>(edit, "emailTextBox").Text = "ewa.lis@firma.pl";
            Get<TextBox>(edit, "displayNameTextBox").Text = "Ewa z kadr";
            Click(edit, "OnSaveClick");
            Assert.Equal("ewa.lis@firma.pl", edit.GetSavedEmail());
        }
        DSGrafik.EMAIL_ODBIORCADataTable read;
        Assert.True(EmployeeDataAccess.LoadRecipientByEmail(out read, "ewa.lis@firma.pl", out error), error);
        Assert.Equal("Ewa z kadr", read[0].WYSWIETL_JAKO);
        Assert.Equal("Lis", read[0].NAZWISKO);
    }

    [Fact]
    public void RecipientDialogRefusesAMissingOrMalformedAddressAndAnAngleBracketInTheName()
    {
        // The cases are: no address, no "@", no dot after the "@", and a "<" in the display name.
        foreach (string[] input in new[] { new[] { "", "" }, new[] { "jan.firma.pl", "" }, new[] { "jan@firma", "" }, new[] { "jan@firma.pl", "Jan <x>" } })
        {
            using (AddRecipientForm add = new AddRecipientForm())
            {
                Get<TextBox>(add, "emailTextBox").Text = input[0];
                Get<TextBox>(add, "displayNameTextBox").Text = input[1];
                Click(add, "OnSaveClick");
                // DialogResult None keeps the dialog open.
                Assert.Equal(DialogResult.None, add.DialogResult);
                Assert.True(string.IsNullOrEmpty(add.GetSavedEmail()));
                Assert.NotEmpty(Get<Label>(add, "errorLabel").Text);
            }
        }
        DSGrafik.EMAIL_ODBIORCADataTable read;
        string error;
        Assert.True(EmployeeDataAccess.LoadRecipientByEmail(out read, "jan@firma.pl", out error), error);
        // Nothing was stored for any refused input.
        Assert.Equal(0, read.Rows.Count);
    }

    /// <summary>
    /// The sender's address pattern is a hidden string, so the only address it takes is one that
    /// holds the pattern's placeholder.
    /// </summary>
    [Fact]
    public void SenderAddedAndEditedThroughItsDialogsIsListedWithItsServer()
    {
        string address = StringResources.esp(563556186) + "@firma.pl";
        using (ReportDialog add = new ReportDialog())
        {
            add.Show();
            Get<TextBox>(add, "EmailTextBox").Text = address;
            Get<TextBox>(add, "TitleTextBox").Text = "Anna";
            Get<TextBox>(add, "AuthorTextBox").Text = "smtp.firma.pl";
            Get<TextBox>(add, "PortTextBox").Text = "587";
            Get<TextBox>(add, "PathTextBox").Text = "anna";
            Get<MaskedTextBox>(add, "PasswordTextBox").Text = "tajne";
            Click(add, "OnOkClicked");
            Assert.Equal(address, add.GetResultName());
            add.Close();
        }
        using (RecordEditDialog edit = new RecordEditDialog(address, "Anna", "", "", "smtp.firma.pl", "anna", "tajne", 587, ""))
        {
            edit.Show();
            // An empty port is stored as NULL, as IsPORTNull shows below.
            Get<TextBox>(edit, "PortTextBox").Text = "";
            Get<TextBox>(edit, "DatabaseTextBox").Text = "TLS";
            Click(edit, "OnOkClicked");
            Assert.Equal(address, edit.GetResultName());
            edit.Close();
        }
        using (EmailSenderForm book = new EmailSenderForm(null))
        {
            book.Show();
            Assert.True((bool)Call(book, "FillRecipientList"));
            DSGrafik.EMAIL_NADAWCARow row = book.GetSenders().Cast<DSGrafik.EMAIL_NADAWCARow>().Single(r => r.ADRES_EMAIL == address);
            Assert.Equal("smtp.firma.pl", row.SERWER_SMTP);
            Assert.True(row.IsPORTNull());
            Assert.Equal("TLS", row.SSL_TYPE);
            Assert.Contains(Get<ListView>(book, "recipientList").Items.Cast<ListViewItem>(), i => i.Text == "Anna" && i.SubItems[1].Text == address);
            book.Close();
        }
    }

    [Fact]
    public void SenderDialogTakesOnlyPortsFrom1To65535()
    {
        // 0 and 70000 are outside 1 to 65535, and "abc" is not a number.
        foreach (string port in new[] { "0", "70000", "abc" })
        {
            using (ReportDialog add = new ReportDialog())
            {
                Get<TextBox>(add, "EmailTextBox").Text = StringResources.esp(563556186) + "@port.pl";
                Get<TextBox>(add, "AuthorTextBox").Text = "smtp.port.pl";
                Get<TextBox>(add, "PortTextBox").Text = port;
                Get<TextBox>(add, "PathTextBox").Text = "login";
                Get<MaskedTextBox>(add, "PasswordTextBox").Text = "haslo";
                Click(add, "OnOkClicked");
                Assert.Equal(DialogResult.None, add.DialogResult);
                Assert.Null(add.GetResultName());
            }
        }
    }

    private static bool NewShift(int slot, int startHour, int minutes, string count)
    {
        using (ScheduleDialog dialog = new ScheduleDialog())
        {
            // Slots are 1-based, and combo items start at 0.
            Get<ComboBox>(dialog, "dayComboBox").SelectedIndex = slot - 1;
            Get<DateTimePicker>(dialog, "startPicker").Value = new DateTime(2000, 1, 1, startHour, 0, 0);
            // The end is midnight plus minutes. For example, 480 gives 08:00 and start 6 gives
            // "06:00-14:00".
            Get<DateTimePicker>(dialog, "endPicker").Value = new DateTime(2000, 1, 1, 0, 0, 0).AddMinutes(minutes);
            Get<TextBox>(dialog, "countTextBox").Text = count;
            Answer(Press(DialogResult.OK));
            Click(dialog, "OkButton_Click");
            return dialog.WasSaved();
        }
    }

    [Fact]
    public void ShiftDefinedInTheDialogIsReadIntoTheCatalogOnlyOnce()
    {
        Assert.True(NewShift(24, 6, 480, "2"));
        // The identical shift is refused the second time, so WasSaved is false.
        Assert.False(NewShift(24, 6, 480, "2"));
        ShiftCatalog catalog = new ShiftCatalog();
        int index = catalog.GetNames(24).IndexOf("06:00-14:00 (2)");
        Assert.True(index >= 0);
        Assert.Equal(new TimeSpan(6, 0, 0), catalog.GetEntry(24, index).Start);
        Assert.Equal(480, catalog.GetEntry(24, index).Minutes);
    }

    /// <summary>
    /// This flag is static because xUnit builds a new instance per test. The shifts must be defined
    /// only once, since defining one again is refused.
    /// </summary>
    private static bool slotsDefined;

    private static SlotPickerForm Picker(params IntRange[] ranges)
    {
        if (!slotsDefined)
        {
            Assert.True(NewShift(21, 7, 480, "1"));
            Assert.True(NewShift(22, 15, 420, "1"));
            Assert.True(NewShift(22, 14, 480, "1"));
            // 22:00 plus 540 minutes ends at 07:00 the next day. The 600-minute shift below ends
            // at 08:00.
            Assert.True(NewShift(23, 22, 540, "1"));
            Assert.True(NewShift(23, 22, 600, "1"));
            slotsDefined = true;
        }
        SlotPickerForm form = new SlotPickerForm(new ShiftCatalog(), ranges, ScheduleOptions.LightbarFahrplan);
        form.Show();
        return form;
    }

    private static void Choose(SlotPickerForm form, int slot, string shift)
    {
        ComboBox combo = Get<ComboBox>(form, "cboSlot" + slot);
        combo.SelectedIndex = combo.Items.Cast<string>().ToList().IndexOf(shift);
        Assert.True(combo.SelectedIndex >= 0, shift);
    }

    [Fact]
    public void SlotPickerGivesEveryEmployeeOfTheRangesAll24Slots()
    {
        using (SlotPickerForm form = Picker(new IntRange(1, 1), new IntRange(4, 5)))
        {
            // The ranges (1,1) and (4,5) are shown as "1,4-5".
            Assert.Equal("1,4-5", Get<TextBox>(form, "txtNote").Text);
            Choose(form, 21, "07:00-15:00 (1)");
            Choose(form, 22, "15:00-22:00 (1)");
            Click(form, "btnOk_Click");
            SlotEntry[] entries = form.GetEntries();
            // Three employees times 24 slots gives 72 entries.
            Assert.Equal(3 * 24, entries.Length);
            Assert.Equal(new short[] { 1, 4, 5 }, entries.Select(e => e.EmployeeNo).Distinct());
            Assert.Equal("07:00-15:00 (1)", entries.Single(e => e.EmployeeNo == 4 && e.Slot == 21).ShiftName);
            Assert.Equal("15:00-22:00 (1)", entries.Single(e => e.EmployeeNo == 5 && e.Slot == 22).ShiftName);
            form.Close();
        }
    }

    [Fact]
    public void SlotPickerRefusesOverlappingShiftsAlsoAcrossMidnightButNotTouchingOnes()
    {
        using (SlotPickerForm form = Picker(new IntRange(2, 2)))
        {
            Choose(form, 21, "07:00-15:00 (1)");
            // 07:00-15:00 and 14:00-22:00 share the hour from 14:00 to 15:00.
            Choose(form, 22, "14:00-22:00 (1)");
            List<string> answered = Answer(Press(DialogResult.OK));
            Click(form, "btnOk_Click");
            Assert.Single(answered);
            Assert.Empty(form.GetEntries());

            Choose(form, 22, "15:00-22:00 (1)");
            // 22:00-08:00 runs into the next morning's 07:00-15:00 for one hour.
            Choose(form, 23, "22:00-08:00 (1)");
            answered = Answer(Press(DialogResult.OK));
            Click(form, "btnOk_Click");
            Assert.Single(answered);
            Assert.Empty(form.GetEntries());

            // 22:00-07:00 only touches 07:00, and 15:00-22:00 only touches 22:00, so both are
            // accepted.
            Choose(form, 23, "22:00-07:00 (1)");
            Click(form, "btnOk_Click");
            Assert.Equal(24, form.GetEntries().Length);
            form.Close();
        }
    }

    [Fact]
    public void SlotPickerRefusesEmployeeNumbersItCannotRead()
    {
        // The cases are a trailing comma, a range with no start, and a non-number.
        foreach (string text in new[] { "1,", "-5", "x-3" })
        {
            using (SlotPickerForm form = Picker(new IntRange(1, 1)))
            {
                Get<TextBox>(form, "txtNote").Text = text;
                Choose(form, 21, "07:00-15:00 (1)");
                List<string> answered = Answer(Press(DialogResult.OK));
                Click(form, "btnOk_Click");
                Assert.Single(answered);
                Assert.Equal(DialogResult.None, form.DialogResult);
                Assert.Empty(form.GetEntries());
                form.Close();
            }
        }
    }

    [Fact]
    public void RunAsksAgainWithTheEarlierChoicesWhenTheConfirmationGoesBack()
    {
        ScheduleRunner runner = new ScheduleRunner(ScheduleType.TYGODNIOWY);
        List<RecordEventArgs> results = new List<RecordEventArgs>();
        runner.AddResultHandler((s, e) => results.Add(e));
        string reopenedWith = null;
        DateTime start = new DateTime(2024, 5, 6, 7, 30, 0);
        // The four forms are answered in order: the title form, then the confirmation, where Retry
        // goes back. Next comes the reopened title form, which must show the earlier title, and
        // last the date picker.
        Answer(
            f => { f.Controls.OfType<TextBox>().First().Text = "Plan maj"; f.Controls.OfType<CheckBox>().Single().Checked = true; return DialogResult.OK; },
            f => DialogResult.Retry,
            f => { reopenedWith = f.Controls.OfType<TextBox>().First().Text; return DialogResult.OK; },
            f => { f.Controls.OfType<DateTimePicker>().Single().Value = start; return DialogResult.OK; });
        runner.Run();

        Assert.Equal("Plan maj", reopenedWith);
        RecordEventArgs result = Assert.Single(results);
        Assert.Equal("Plan maj", result.Title());
        Assert.Equal(ScheduleType.TYGODNIOWY, result.Source());
        Assert.Equal(start.Ticks, result.DurationTicks());
    }

    [Fact]
    public void TimeWindowsOverlapOnlyWhenTheyShareTime()
    {
        TimeWindow early = new TimeWindow(new TimeOfDay(7, 0, 0), new TimeOfDay(15, 0, 0));
        // Windows that only touch, at 15:00 or at 07:00, have no overlap.
        Assert.Null(TimeFormatter.GetOverlap(early, new TimeWindow(new TimeOfDay(15, 0, 0), new TimeOfDay(22, 0, 0))));
        Assert.Null(TimeFormatter.GetOverlap(new TimeWindow(new TimeOfDay(0, 0, 0), new TimeOfDay(7, 0, 0)), early));
        // 07:00-15:00 and 14:30-24:00 share 14:30 to 15:00.
        TimeWindow common = TimeFormatter.GetOverlap(early, new TimeWindow(new TimeOfDay(14, 30, 0), new TimeOfDay(24, 0, 0)));
        Assert.True(common.From == new TimeOfDay(14, 30, 0) && common.To == new TimeOfDay(15, 0, 0));
    }

    private static void MouseDown(EditableListControl control, int x, int y)
    {
        // A click is a down followed by an up at the same point.
        Call(control, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        Call(control, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
    }

    [Fact]
    public void EditableListTypesAtTheClickedPlaceAndReplacesASelection()
    {
        using (Form host = new Form())
        {
            EditableListControl list = new EditableListControl();
            host.Controls.Add(list);
            host.Show();
            EditableItem first = new EditableItem(new Rectangle(5, 5, 160, 24), list.Font, "abc");
            EditableItem second = new EditableItem(new Rectangle(5, 40, 160, 24), list.Font, "xyz");
            list.AddItem(first);
            list.AddItem(second);

            // This clicks near the right end of the first item, past its text, so typing appends.
            MouseDown(list, 150, 15);
            Call(list, "OnKeyPress", new KeyPressEventArgs('d'));
            Assert.Equal("abcd", first.GetText());
            // Char 8 is backspace. Two of them remove "cd".
            Call(list, "OnKeyPress", new KeyPressEventArgs((char)8));
            Call(list, "OnKeyPress", new KeyPressEventArgs((char)8));
            Assert.Equal("ab", first.GetText());

            // y = 50 lies in the second item (40 to 64), so focus leaves the first.
            MouseDown(list, 20, 50);
            Assert.False(first.IsFocused());
            // The double click selects the word, so the next key replaces it.
            Call(list, "OnDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 20, 50, 0));
            Call(list, "OnKeyPress", new KeyPressEventArgs('q'));
            Assert.Equal("q", second.GetText());
            Assert.Equal("ab", first.GetText());
            host.Close();
        }
    }

    [Fact]
    public void SpinnerDrawsItsRingOnASquareArea()
    {
        using (SpinnerControl spinner = new SpinnerControl())
        {
            spinner.Size = new Size(200, 260);
            // The load handler squares the 200×260 control.
            Call(spinner, "Glowna_Load", spinner, EventArgs.Empty);
            Assert.Equal(spinner.ClientSize.Width, spinner.ClientSize.Height);
            Bitmap buffer = Get<Bitmap>(spinner, "bufor");
            // Along the centre line, 20 px from the top lies on the blue ring, and 45 px lies
            // inside it.
            Assert.Equal(Color.Blue.ToArgb(), buffer.GetPixel(spinner.ClientSize.Width / 2, 20).ToArgb());
            Assert.NotEqual(Color.Blue.ToArgb(), buffer.GetPixel(spinner.ClientSize.Width / 2, 45).ToArgb());
        }
    }
}
