/*
 * Data-entry dialog that collects a name, five non-negative values, a level from a combo box and
 * two prices, validates them and saves them through EmployeeDataAccess, then raises the submitted
 * event with the entered values. The radio buttons choose how the boxes hold values. In one mode
 * they hold plain integers; in the other they hold decimals that GetShortValueAndCheckForTextBox
 * multiplies by 8 and truncates to short. Switching the radio button rewrites every box into the
 * new form before _dataType changes, so the conversion still reads the old form. Form_Load fills
 * the level list, applies stored settings and syncs the radio buttons with SettingsStore2 before
 * setting default prices. The save button is enabled only while all nine fields hold text.
 */
using Grafik;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

public sealed class EntryForm : Form
{
    /// <summary>
    /// Raised by SaveButton_Click only after SaveEntry succeeds; handlers are attached through
    /// AddSubmitted and RemoveSubmitted, and the arguments are built by reading the boxes again
    /// through the public getters.
    /// </summary>
    private event EntrySubmittedHandler UpdateSuccess;

    /// <summary>
    /// Selects how GetShortValueAndCheckForTextBox parses box text: typeof(short) reads integers as
    /// they are, typeof(double) reads decimals and multiplies by 8. InitializeForm sets it to
    /// double, and only RadioButton_CheckedChanged changes it afterwards.
    /// </summary>
    private Type _dataType;
    /// <summary>
    /// The open preview window, or null; LastviewMemory_Click opens at most one and
    /// LastviewMemory_FormClosed clears this so another can be opened.
    /// </summary>
    private PreviewForm _lastviewMemory;
    /// <summary>
    /// Gate for storing the window position on LocationChanged; InitializeForm sets it true and
    /// nothing in this class sets it false.
    /// </summary>
    private bool _form_locationChanged;
    /// <summary>
    /// Options store created in InitializeForm and saved when the form closes.
    /// </summary>
    private OptionsXmlStore _options;
    /// <summary>
    /// Timestamp passed to SaveEntry with every entry; the initializer gives default DateTime, but
    /// both constructors overwrite it with Clock.GetNow() or with the caller's value.
    /// </summary>
    private readonly DateTime _FormMinOpenDateTime = new DateTime();

    private IContainer components;
    private Panel _headerPanel;
    private Label _headerLabel;
    private GroupPanel _valueTypeGroup;
    private RadioButton _silverRadioButton;
    private RadioButton _goldRadioButton;
    private GroupPanel _nameGroup;
    private TextBox _TxNoBox;
    private GroupPanel _valuesGroup;
    private Label _rightTopLabel;
    private Label _leftTopLabel;
    private TextBox _cemberBox;
    private Label _leftBottomLabel;
    private Label _rightMiddleLabel;
    private Label _leftMiddleLabel;
    private TextBox _hasBox;
    private TextBox _hurda585Box;
    private TextBox _mamul14Box;
    private TextBox _hkBox;
    private Button cancelButton;
    private Button saveButton;
    private Button lastviewButton;
    private Label _unitLabel;
    private ComboBox _metalAyarBox;
    private TextBox _fiyatBox;
    private Label _rightUnitLabel;
    private TextBox _metalFiyatBox;
    private Label _leftUnitLabel;

    public EntryForm()
    {
      InitializeForm();
      _FormMinOpenDateTime = Clock.GetNow();
    }

    /// <summary>
    /// Lets the caller fix the timestamp stored with entries instead of taking the current time.
    /// </summary>
    public EntryForm(DateTime FormOpenDateTime)
    {
      InitializeForm();
      this._FormMinOpenDateTime = FormOpenDateTime;
    }

    public void AddSubmitted(EntrySubmittedHandler handler)
    {
      UpdateSuccess += handler;
    }

    public void RemoveSubmitted(EntrySubmittedHandler handler)
    {
      UpdateSuccess -= handler;
    }

    /// <summary>
    /// Shared by both constructors. The designer checks the silver button before attaching its
    /// CheckedChanged handler, so no box conversion runs during construction.
    /// </summary>
    private void InitializeForm()
    {
      InitializeComponent();
      _dataType = typeof(double);
      _form_locationChanged = true;
      _options = new OptionsXmlStore(true);
    }

    public string GetName()
    {
      return _TxNoBox.Text.Trim();
    }

    /// <summary>
    /// Each value getter parses its box again with the current _dataType, so it returns -1 for
    /// empty or unparsable text and, in decimal mode, eighths (2.5 gives 20).
    /// </summary>
    public short GetLeftTopValue()
    {
      return GetShortValueAndCheckForTextBox(_cemberBox.Text.Trim());
    }

    public short GetRightTopValue()
    {
      return GetShortValueAndCheckForTextBox(_hkBox.Text.Trim());
    }

    public short GetLeftMiddleValue()
    {
      return GetShortValueAndCheckForTextBox(_mamul14Box.Text.Trim());
    }

    public short GetRightMiddleValue()
    {
      return GetShortValueAndCheckForTextBox(_hurda585Box.Text.Trim());
    }

    public short GetLeftBottomValue()
    {
      return GetShortValueAndCheckForTextBox(_hasBox.Text.Trim());
    }

    public string GetUnitName()
    {
      return _metalAyarBox.Text.ToString().Trim();
    }

    public short GetLeftUnitValue()
    {
      return GetShortValueAndCheckForTextBox(_metalFiyatBox.Text.Trim());
    }

    public short GetRightUnitValue()
    {
      return GetShortValueAndCheckForTextBox(_fiyatBox.Text.Trim());
    }

    /// <summary>
    /// Order matters: AbsBackColor may flip a radio button, whose handler changes _dataType, so the
    /// default price texts chosen below follow the mode restored from settings.
    /// </summary>
    private void Form_Load(object sender, EventArgs e)
    {
      this.BackColor = Grafik.Properties.Settings.Default.BackColor;
      FillUpForm();
      ApplyFormSettings();
      AbsBackColor();

      if (_dataType == typeof(short))
      {
        _metalFiyatBox.Text = StringResources.GetString(563512951);
        _fiyatBox.Text      = StringResources.GetString(563544699);
      }
      else if (_dataType == typeof(double))
      {
        _metalFiyatBox.Text = StringResources.GetString(563512958);
        _fiyatBox.Text      = StringResources.GetString(563512932);
      }
    }

    /// <summary>
    /// Both radio buttons share this handler, and only the one that became checked acts, matched by
    /// its Name against resource strings. The box conversion runs before _dataType is switched, so
    /// each box is parsed in the old mode and rewritten in the new one. The choice is then stored
    /// in SettingsStore2.
    /// </summary>
    private void RadioButton_CheckedChanged(object sender, EventArgs e)
    {
      RadioButton radioButton = (RadioButton)sender;

      if (radioButton.Name == StringResources.GetString(563524956)
          && radioButton.Checked)
      {
        FormMetalFormatException();
        _dataType = typeof(short);
        SettingsStore2.IntegerValues(true);
      }
      else if (radioButton.Name == StringResources.GetString(563524943)
               && radioButton.Checked)
      {
        FormGoldFormatException();
        _dataType = typeof(double);
        SettingsStore2.IntegerValues(false);
      }
    }

    /// <summary>
    /// Checks the fields in screen order and stops at the first bad one. It shows that field's
    /// message, disables save, focuses the box and sets DialogResult to None so the dialog stays
    /// open. A value is rejected when GetShortValueAndCheckForTextBox returns a negative number,
    /// which covers empty, unparsable and negative input.
    /// </summary>
    private void SaveButton_Click(object sender, EventArgs e)
    {
      this.Cursor = Cursors.WaitCursor;
      string txNo = _TxNoBox.Text.Trim();

      if (string.IsNullOrEmpty(txNo))
      {
        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563512938),
                StringResources.GetString(563513321), MessageBoxButtons.OK, MessageBoxIcon.Error);
        saveButton.Enabled = false;
        _TxNoBox.Focus();
        DialogResult = DialogResult.None;
        return;
      }

      short adet = GetShortValueAndCheckForTextBox(_cemberBox.Text.Trim());

      if (adet < 0)
      {
        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563513289),
            StringResources.GetString(563513321), MessageBoxButtons.OK, MessageBoxIcon.Error);
        saveButton.Enabled = false;
        _cemberBox.Focus();
        DialogResult = DialogResult.None;
        return;
      }

      short diger = GetShortValueAndCheckForTextBox(_hkBox.Text.Trim());

      if (diger < 0)
      {
        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563513170),
            StringResources.GetString(563513321), MessageBoxButtons.OK, MessageBoxIcon.Error);
        saveButton.Enabled = false;
        _hkBox.Focus();
        DialogResult = DialogResult.None;
        return;
      }

      short mamul = GetShortValueAndCheckForTextBox(_mamul14Box.Text.Trim());
      if (mamul < 0)
      {
        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563511537),
            StringResources.GetString(563513321), MessageBoxButtons.OK, MessageBoxIcon.Error);
        saveButton.Enabled = false;
        _mamul14Box.Focus();
        DialogResult = DialogResult.None;
        return;
      }

      short hurda = GetShortValueAndCheckForTextBox(_hurda585Box.Text.Trim());
      if (hurda < 0)
      {
        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563511458),
            StringResources.GetString(563513321), MessageBoxButtons.OK, MessageBoxIcon.Error);
        saveButton.Enabled = false;
        _hurda585Box.Focus();
        DialogResult = DialogResult.None;
        return;
      }

      short has = GetShortValueAndCheckForTextBox(_hasBox.Text.Trim());
      if (has < 0)
      {
        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563511377),
            StringResources.GetString(563513321), MessageBoxButtons.OK, MessageBoxIcon.Error);
        saveButton.Enabled = false;
        _hasBox.Focus();
        DialogResult = DialogResult.None;
        return;
      }

      short metalFiyat = GetShortValueAndCheckForTextBox(_metalFiyatBox.Text.Trim());
      if (metalFiyat < 0)
      {
        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563511308),
            StringResources.GetString(563513321), MessageBoxButtons.OK, MessageBoxIcon.Error);
        saveButton.Enabled = false;
        _metalFiyatBox.Focus();
        DialogResult = DialogResult.None;
        return;
      }

      short fiyat = GetShortValueAndCheckForTextBox(_fiyatBox.Text.Trim());
      if (fiyat < 0)
      {
        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563511681),
            StringResources.GetString(563513321), MessageBoxButtons.OK, MessageBoxIcon.Error);
        saveButton.Enabled = false;
        _fiyatBox.Focus();
        DialogResult = DialogResult.None;
        return;
      }

      bool TxNoMesaj;
      string errorMessage = null;

      // NameExists returns false when the lookup itself fails, with the reason in errorMessage; on
      // success TxNoMesaj tells whether the name is already present, which blocks the save.
      if (EmployeeDataAccess.NameExists(txNo, out TxNoMesaj, out errorMessage))
      {
        if (TxNoMesaj)
        {
          MessageBoxHelper.Show(
              this, FormStartPosition.CenterParent,
              StringResources.GetString(563511582) + txNo + StringResources.GetString(563512017),
              StringResources.GetString(563513321), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          _TxNoBox.Focus();
          _TxNoBox.SelectAll();
          DialogResult = DialogResult.None;
        }

        else
        {
          string materialType = _metalAyarBox.Text.ToString().Trim();

          // The parsed level is cast to its integer value and passed to SaveEntry as a float.
          float materialQuality = (int)LevelFormatter.ParseLevel(materialType);

          errorMessage = null;

          if (!EmployeeDataAccess.SaveEntry(txNo, _FormMinOpenDateTime, adet, diger, mamul, hurda, has, materialQuality, metalFiyat, fiyat, out errorMessage))
          {
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, errorMessage,
                StringResources.GetString(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);

            DialogResult = DialogResult.None;
          }

          else
          {
            // The event is raised before the name box is cleared below, because GetName and the
            // other getters read the boxes again to build the arguments.
            if (UpdateSuccess != null)
              UpdateSuccess(this,
                            new EntryEventArgs(GetName(), GetUnitName(), GetLeftTopValue(), GetRightTopValue(), GetLeftMiddleValue(),
                                               GetRightMiddleValue(), GetLeftBottomValue(), GetLeftUnitValue(), GetRightUnitValue()));
          }
        }
      }

      else
      {
        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, errorMessage,
                StringResources.GetString(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);

        DialogResult = DialogResult.None;
      }

      // Reached after every lookup, whether the name was a duplicate, the save failed or it
      // succeeded. Clearing the name fires Fields_TextChanged, which disables the save button
      // until a new name is typed.
      this.Cursor = Cursors.Default;
      _TxNoBox.Text = string.Empty;
      _TxNoBox.Focus();
    }

    /// <summary>
    /// Opens the preview non-modally with this form as owner; a click while it is already open does
    /// nothing.
    /// </summary>
    private void LastviewMemory_Click(object sender, EventArgs e)
    {
      if (_lastviewMemory == null)
      {
        this._lastviewMemory = new PreviewForm(this.Text,
                                               UiResources.TextResource01(),
                                               new Size(400, 250),
                                               PreviewForm.PreviewMode.Entry);

        this._lastviewMemory.FormClosed += new FormClosedEventHandler(LastviewMemory_FormClosed);
        this._lastviewMemory.Show(this);
      }
    }

    private void LastviewMemory_FormClosed(object sender, FormClosedEventArgs e)
    {
      _lastviewMemory = null;
    }

    /// <summary>
    /// Wired to all nine input controls; save is enabled only while every one of them holds text
    /// after trimming, so a single blank field disables it.
    /// </summary>
    private void Fields_TextChanged(object sender, EventArgs e)
    {
      if (!string.IsNullOrEmpty(_cemberBox.Text.Trim())
          && !string.IsNullOrEmpty(_hkBox.Text.Trim())
          && !string.IsNullOrEmpty(_mamul14Box.Text.Trim())
          && !string.IsNullOrEmpty(_hurda585Box.Text.Trim())
          && !string.IsNullOrEmpty(_hasBox.Text.Trim())
          && !string.IsNullOrEmpty(_TxNoBox.Text.Trim())
          && !string.IsNullOrEmpty(_metalAyarBox.Text.Trim())
          && !string.IsNullOrEmpty(_metalFiyatBox.Text.Trim())
          && !string.IsNullOrEmpty(_fiyatBox.Text.Trim()))
      {
        saveButton.Enabled = true;
        return;
      }

      saveButton.Enabled = false;
    }

    /// <summary>
    /// Pushes the window's X and Y into WindowLayouts on every move.
    /// </summary>
    private void frmBakiyeFisKarti_LocationChanged(object sender, EventArgs e)
    {
      if (_form_locationChanged)
      {
        Point point = ((Form)sender).Location;
        WindowLayouts.ShellLeft(point.X);
        WindowLayouts.ShellTop(point.Y);
      }
    }

    private void frmBakiyeFisKarti_FormClosing(object sender, FormClosingEventArgs e)
    {
      _options.SaveOptions();
    }

    /// <summary>
    /// Runs before switching to integer mode, while _dataType still holds the decimal mode.
    /// AyarFormatException therefore reads each box as decimal eighths and writes back the integer,
    /// for example 2.5 becomes 20. Every box is checked, and each failing one is cleared, reported
    /// and focused, so the last failing box ends up with focus.
    /// </summary>
    private void FormMetalFormatException()
    {
      if (!AyarFormatException(_cemberBox))
      {
        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563513289),
            StringResources.GetString(563513321), MessageBoxButtons.OK, MessageBoxIcon.Error);
        _cemberBox.Focus();
      }

      if (!AyarFormatException(_hkBox))
      {
        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563513170),
            StringResources.GetString(563513321), MessageBoxButtons.OK, MessageBoxIcon.Error);
        _hkBox.Focus();
      }

      if (!AyarFormatException(_mamul14Box))
      {
        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563511537),
            StringResources.GetString(563513321), MessageBoxButtons.OK, MessageBoxIcon.Error);
        _mamul14Box.Focus();
      }

      if (!AyarFormatException(_hurda585Box))
      {
        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563511458),
            StringResources.GetString(563513321), MessageBoxButtons.OK, MessageBoxIcon.Error);
        _hurda585Box.Focus();
      }

      if (!AyarFormatException(_hasBox))
      {
        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563511377),
            StringResources.GetString(563513321), MessageBoxButtons.OK, MessageBoxIcon.Error);
        _hasBox.Focus();
      }

      if (!AyarFormatException(_metalFiyatBox))
      {
        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563511308),
            StringResources.GetString(563513321), MessageBoxButtons.OK, MessageBoxIcon.Error);
        _metalFiyatBox.Focus();
      }

      if (!AyarFormatException(_fiyatBox))
      {
        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563511681),
            StringResources.GetString(563513321), MessageBoxButtons.OK, MessageBoxIcon.Error);
        _fiyatBox.Focus();
      }
    }

    /// <summary>
    /// Reverse of FormMetalFormatException: each box is read as an integer count of eighths and
    /// rewritten as a decimal by GoldFormatHanding. Failing boxes are cleared, reported and focused
    /// one after another.
    /// </summary>
    private void FormGoldFormatException()
    {
      if (!GoldFormatHanding(_cemberBox))
      {
        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563513289),
            StringResources.GetString(563513321), MessageBoxButtons.OK, MessageBoxIcon.Error);
        _cemberBox.Focus();
      }

      if (!GoldFormatHanding(_hkBox))
      {
        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563513170),
            StringResources.GetString(563513321), MessageBoxButtons.OK, MessageBoxIcon.Error);
        _hkBox.Focus();
      }

      if (!GoldFormatHanding(_mamul14Box))
      {
        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563511537),
            StringResources.GetString(563513321), MessageBoxButtons.OK, MessageBoxIcon.Error);
        _mamul14Box.Focus();
      }

      if (!GoldFormatHanding(_hurda585Box))
      {
        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563511458),
            StringResources.GetString(563513321), MessageBoxButtons.OK, MessageBoxIcon.Error);
        _hurda585Box.Focus();
      }

      if (!GoldFormatHanding(_hasBox))
      {
        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563511377),
            StringResources.GetString(563513321), MessageBoxButtons.OK, MessageBoxIcon.Error);
        _hasBox.Focus();
      }

      if (!GoldFormatHanding(_metalFiyatBox))
      {
        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563511308),
            StringResources.GetString(563513321), MessageBoxButtons.OK, MessageBoxIcon.Error);
        _metalFiyatBox.Focus();
      }

      if (!GoldFormatHanding(_fiyatBox))
      {
        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563511681),
            StringResources.GetString(563513321), MessageBoxButtons.OK, MessageBoxIcon.Error);
        _fiyatBox.Focus();
      }
    }

    /// <summary>
    /// Check value is invalid format.
    /// If value is not converted success, return false and text box is empty.
    /// </summary>
    private bool AyarFormatException(TextBox box)
    {
      short TlValue = -1;
      var textBoxJustValueTyped = box.Text.Trim();

      // Blank boxes count as valid and are left untouched.
      if (string.IsNullOrEmpty(textBoxJustValueTyped))
      {
        return true;
      }

      // Parsed with the current _dataType; a negative result means the text did not parse or was
      // below zero.
      TlValue = GetShortValueAndCheckForTextBox(textBoxJustValueTyped);

      if (TlValue < 0)
      {
        box.Text = string.Empty;
        return false;
      }

      // Rewrites the text as the parsed integer, e.g. 2.5 read in decimal mode becomes 20.
      box.Text = TlValue.ToString();
      return true;
    }

    /// <summary>
    /// Check value is invalid format.
    /// If value is not converted success, return false and text box is empty.
    /// </summary>
    private bool GoldFormatHanding(TextBox box)
    {
      short currentValue = -1;
      var TlValueAsGoldTlValue = -1D;

      var TextValue = box.Text.Trim();

      if (!string.IsNullOrEmpty(TextValue))
      {
        try
        {
          // Parsing as Int16 means text that already holds a decimal such as 2.5, or a number
          // outside the short range, throws and the box is cleared.
          currentValue = Convert.ToInt16(TextValue);

          // Dividing by 8D keeps the fraction, e.g. 20 gives 2.5.
          TlValueAsGoldTlValue = currentValue / 8D;
        }
        catch
        {
          box.Text = string.Empty;
          return false;
        }

        if (box.Text != string.Empty)
        {
          if (TlValueAsGoldTlValue < 0)
          {
            box.Text = string.Empty;
            return false;
          }

          // The displayed text comes from a resource format string applied to the decimal value.
          box.Text =
            string.Format(StringResources.GetString(563511962), TlValueAsGoldTlValue);
        }
      }
      return true;
    }

    /// <summary>
    /// Returns -1 for empty text or a parse failure, so callers treat any negative result as
    /// invalid. In short mode the text is read as an integer. In double mode it is read as a
    /// decimal, multiplied by 8 and truncated, so 2.5 gives 20 and 0.1 gives 0 (0.8 truncated).
    /// </summary>
    private short GetShortValueAndCheckForTextBox(string text)
    {
      short convertedValue = -1;

      var asGold = -1D;

      /*
       * If text box is not empty, process continue. In another way, function is closed.
       */
      if (!string.IsNullOrEmpty(text))
      {
        if (_dataType == typeof(short))
        {
          try
          {
            convertedValue =
              Convert.ToInt16(text);
          }
          catch
          {
            return -1;
          }
        }
        else if (_dataType == typeof(double))
        {
          try
          {
            asGold = Convert.ToDouble(text);

            convertedValue = (short)(asGold * 8);

          }
          catch
          {
            return -1;
          }
        }
        return convertedValue;
      }

      return -1;
    }

    /// <summary>
    /// Fills the level list with LevelFormatter's fixed labels, then appends the first column of
    /// each row returned by LoadLevelNames. If loading fails, only the fixed labels remain and the
    /// error is shown.
    /// </summary>
    private void FillUpForm()
    {
      _metalAyarBox.Items.AddRange(LevelFormatter.Labels);
      DataTable QueryTable;
      string error = null;

      if (EmployeeDataAccess.LoadLevelNames(out QueryTable, out error))
      {
        for (int i = 0; i < QueryTable.Rows.Count; i++)
        {
          _metalAyarBox.Items.Add(QueryTable.Rows[i][0].ToString());
        }
        return;
      }

      MessageBoxHelper.Show(this, FormStartPosition.CenterParent, error, StringResources.GetString(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    /// <summary>
    /// A non-blank entry must survive a parse-and-format round trip unchanged; otherwise validation
    /// is cancelled and focus stays in the combo box. Accepted text that is not yet in the list is
    /// added to it.
    /// </summary>
    private void MetalAyarBox_Validating(object sender, CancelEventArgs e)
    {
      string levelText = _metalAyarBox.Text.ToString().Trim();
      Assignment level = LevelFormatter.ParseLevel(levelText);
      string formattedLevel = LevelFormatter.FormatLevel(level);

      if (!string.IsNullOrEmpty(levelText) && levelText != formattedLevel)
      {
        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563511949),
            StringResources.GetString(563513321), MessageBoxButtons.OK, MessageBoxIcon.Error);
        e.Cancel = true;
        return;
      }

      if (!_metalAyarBox.Items.Contains(levelText))
      {
        _metalAyarBox.Items.Add(levelText);
        _metalAyarBox.Text = levelText;
      }
    }

    private void ApplyFormSettings()
    {
      ConfigDialog Cmp = new ConfigDialog(this);

      Cmp.Apply();
    }

    /// <summary>
    /// Syncs the radio buttons with the stored flag: true selects gold, false selects silver.
    /// Changing a check fires RadioButton_CheckedChanged, which converts the boxes and writes the
    /// flag back.
    /// </summary>
    private void AbsBackColor()
    {
      bool yarn = SettingsStore2.IntegerValues();

      if (yarn && _silverRadioButton.Checked)
      {
        _goldRadioButton.Checked = true;
      }
      else if (!yarn && !_silverRadioButton.Checked)
      {
        _silverRadioButton.Checked = true;
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
        components.Dispose();

      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. Save starts disabled and is the AcceptButton, cancel carries
    /// DialogResult.Cancel, and every input box and the combo box report text changes to
    /// Fields_TextChanged.
    /// </summary>
    private void InitializeComponent()
    {
      this._headerPanel = new Panel();
      this._headerLabel = new Label();
      this.cancelButton = new Button();
      this.saveButton = new Button();
      this.lastviewButton = new Button();
      this._valuesGroup = new GroupPanel();
      this._fiyatBox = new TextBox();
      this._rightUnitLabel = new Label();
      this._metalFiyatBox = new TextBox();
      this._leftUnitLabel = new Label();
      this._metalAyarBox = new ComboBox();
      this._unitLabel = new Label();
      this._hasBox = new TextBox();
      this._hurda585Box = new TextBox();
      this._mamul14Box = new TextBox();
      this._hkBox = new TextBox();
      this._cemberBox = new TextBox();
      this._leftBottomLabel = new Label();
      this._rightMiddleLabel = new Label();
      this._leftMiddleLabel = new Label();
      this._rightTopLabel = new Label();
      this._leftTopLabel = new Label();
      this._nameGroup = new GroupPanel();
      this._TxNoBox = new TextBox();
      this._valueTypeGroup = new GroupPanel();
      this._silverRadioButton = new RadioButton();
      this._goldRadioButton = new RadioButton();
      this._headerPanel.SuspendLayout();
      this._valuesGroup.SuspendLayout();
      this._nameGroup.SuspendLayout();
      this._valueTypeGroup.SuspendLayout();
      this.SuspendLayout();
      //
      // _headerPanel
      //
      this._headerPanel.BackgroundImage = (Image)UiResources.ImageResource14();
      this._headerPanel.BackgroundImageLayout = ImageLayout.Stretch;
      this._headerPanel.Controls.Add(this._headerLabel);
      this._headerPanel.Location = new Point(12, 18);
      this._headerPanel.Name = StringResources.GetString(563511872);
      this._headerPanel.Size = new Size(400, 25);
      this._headerPanel.TabIndex = 1;
      //
      // _headerLabel
      //
      this._headerLabel.AutoSize = true;
      this._headerLabel.BackColor = Color.Transparent;
      this._headerLabel.Font = new Font(StringResources.GetString(563569743), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
      this._headerLabel.ForeColor = Color.MidnightBlue;
      this._headerLabel.Location = new Point(1, 4);
      this._headerLabel.Name = StringResources.GetString(563570047);
      this._headerLabel.Size = new Size(190, 16);
      this._headerLabel.TabIndex = 0;
      this._headerLabel.Text = StringResources.GetString(563511859);
      //
      // cancelButton
      //
      this.cancelButton.DialogResult = DialogResult.Cancel;
      this.cancelButton.Location = new Point(404, 338);
      this.cancelButton.Name = StringResources.GetString(563570589);
      this.cancelButton.Size = new Size(110, 30);
      this.cancelButton.TabIndex = 9;
      this.cancelButton.Text = StringResources.GetString(563552465);
      this.cancelButton.UseVisualStyleBackColor = true;
      //
      // saveButton
      //
      this.saveButton.Enabled = false;
      this.saveButton.Location = new Point(520, 338);
      this.saveButton.Name = StringResources.GetString(563570616);
      this.saveButton.Size = new Size(110, 30);
      this.saveButton.TabIndex = 8;
      this.saveButton.Text = StringResources.GetString(563570602);
      this.saveButton.UseVisualStyleBackColor = true;
      this.saveButton.Click += new EventHandler(this.SaveButton_Click);
      //
      // lastviewButton
      //
      this.lastviewButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      this.lastviewButton.Location = new Point(12, 333);
      this.lastviewButton.Name = StringResources.GetString(563570638);
      this.lastviewButton.Size = new Size(40, 35);
      this.lastviewButton.TabIndex = 13;
      this.lastviewButton.Text = StringResources.GetString(563570608);
      this.lastviewButton.UseVisualStyleBackColor = true;
      this.lastviewButton.Click += new EventHandler(this.LastviewMemory_Click);
      //
      // _valuesGroup
      //
      this._valuesGroup.Controls.Add(this._fiyatBox);
      this._valuesGroup.Controls.Add(this._rightUnitLabel);
      this._valuesGroup.Controls.Add(this._metalFiyatBox);
      this._valuesGroup.Controls.Add(this._leftUnitLabel);
      this._valuesGroup.Controls.Add(this._metalAyarBox);
      this._valuesGroup.Controls.Add(this._unitLabel);
      this._valuesGroup.Controls.Add(this._hasBox);
      this._valuesGroup.Controls.Add(this._hurda585Box);
      this._valuesGroup.Controls.Add(this._mamul14Box);
      this._valuesGroup.Controls.Add(this._hkBox);
      this._valuesGroup.Controls.Add(this._cemberBox);
      this._valuesGroup.Controls.Add(this._leftBottomLabel);
      this._valuesGroup.Controls.Add(this._rightMiddleLabel);
      this._valuesGroup.Controls.Add(this._leftMiddleLabel);
      this._valuesGroup.Controls.Add(this._rightTopLabel);
      this._valuesGroup.Controls.Add(this._leftTopLabel);
      this._valuesGroup.SetBorderColor(Color.White);
      this._valuesGroup.Location = new Point(12, 172);
      this._valuesGroup.Name = StringResources.GetString(563552024);
      this._valuesGroup.Size = new Size(618, 147);
      this._valuesGroup.TabIndex = 2;
      this._valuesGroup.TabStop = false;
      this._valuesGroup.Text = StringResources.GetString(563511829);
      //
      // _fiyatBox
      //
      this._fiyatBox.Location = new Point(486, 107);
      this._fiyatBox.Name = StringResources.GetString(563511823);
      this._fiyatBox.Size = new Size(100, 20);
      this._fiyatBox.TabIndex = 14;
      this._fiyatBox.TextAlign = HorizontalAlignment.Right;
      this._fiyatBox.TextChanged += new EventHandler(this.Fields_TextChanged);
      //
      // _rightUnitLabel
      //
      this._rightUnitLabel.AutoSize = true;
      this._rightUnitLabel.Location = new Point(338, 110);
      this._rightUnitLabel.Name = StringResources.GetString(563557464);
      this._rightUnitLabel.Size = new Size(142, 13);
      this._rightUnitLabel.TabIndex = 13;
      this._rightUnitLabel.Text = StringResources.GetString(563512313);
      //
      // _metalFiyatBox
      //
      this._metalFiyatBox.Location = new Point(187, 107);
      this._metalFiyatBox.Name = StringResources.GetString(563512281);
      this._metalFiyatBox.Size = new Size(100, 20);
      this._metalFiyatBox.TabIndex = 12;
      this._metalFiyatBox.TextAlign = HorizontalAlignment.Right;
      this._metalFiyatBox.TextChanged += new EventHandler(this.Fields_TextChanged);
      //
      // _leftUnitLabel
      //
      this._leftUnitLabel.AutoSize = true;
      this._leftUnitLabel.Location = new Point(21, 110);
      this._leftUnitLabel.Name = StringResources.GetString(563553390);
      this._leftUnitLabel.Size = new Size(160, 13);
      this._leftUnitLabel.TabIndex = 11;
      this._leftUnitLabel.Text = StringResources.GetString(563512255);
      //
      // _metalAyarBox
      //
      this._metalAyarBox.FormattingEnabled = true;
      this._metalAyarBox.Location = new Point(486, 81);
      this._metalAyarBox.MaxDropDownItems = 16;
      this._metalAyarBox.Name = StringResources.GetString(563512219);
      this._metalAyarBox.Size = new Size(100, 21);
      this._metalAyarBox.TabIndex = 10;
      this._metalAyarBox.TextChanged += new EventHandler(this.Fields_TextChanged);
      this._metalAyarBox.Validating += new CancelEventHandler(this.MetalAyarBox_Validating);
      //
      // _unitLabel
      //
      this._unitLabel.AutoSize = true;
      this._unitLabel.Location = new Point(378, 84);
      this._unitLabel.Name = StringResources.GetString(563567391);
      this._unitLabel.Size = new Size(105, 13);
      this._unitLabel.TabIndex = 9;
      this._unitLabel.Text = StringResources.GetString(563512181);
      //
      // _hasBox
      //
      this._hasBox.Location = new Point(187, 81);
      this._hasBox.Name = StringResources.GetString(563512171);
      this._hasBox.Size = new Size(100, 20);
      this._hasBox.TabIndex = 7;
      this._hasBox.TextAlign = HorizontalAlignment.Right;
      this._hasBox.TextChanged += new EventHandler(this.Fields_TextChanged);
      //
      // _hurda585Box
      //
      this._hurda585Box.Location = new Point(486, 55);
      this._hurda585Box.Name = StringResources.GetString(563512135);
      this._hurda585Box.Size = new Size(100, 20);
      this._hurda585Box.TabIndex = 6;
      this._hurda585Box.TextAlign = HorizontalAlignment.Right;
      this._hurda585Box.TextChanged += new EventHandler(this.Fields_TextChanged);
      //
      // _mamul14Box
      //
      this._mamul14Box.Location = new Point(187, 55);
      this._mamul14Box.Name = StringResources.GetString(563512117);
      this._mamul14Box.Size = new Size(100, 20);
      this._mamul14Box.TabIndex = 5;
      this._mamul14Box.TextAlign = HorizontalAlignment.Right;
      this._mamul14Box.TextChanged += new EventHandler(this.Fields_TextChanged);
      //
      // _hkBox
      //
      this._hkBox.Location = new Point(486, 29);
      this._hkBox.Name = StringResources.GetString(563512100);
      this._hkBox.Size = new Size(100, 20);
      this._hkBox.TabIndex = 4;
      this._hkBox.TextAlign = HorizontalAlignment.Right;
      this._hkBox.TextChanged += new EventHandler(this.Fields_TextChanged);
      //
      // _cemberBox
      //
      this._cemberBox.Location = new Point(187, 29);
      this._cemberBox.Name = StringResources.GetString(563512081);
      this._cemberBox.Size = new Size(100, 20);
      this._cemberBox.TabIndex = 3;
      this._cemberBox.TextAlign = HorizontalAlignment.Right;
      this._cemberBox.TextChanged += new EventHandler(this.Fields_TextChanged);
      //
      // _leftBottomLabel
      //
      this._leftBottomLabel.AutoSize = true;
      this._leftBottomLabel.Location = new Point(53, 84);
      this._leftBottomLabel.Name = StringResources.GetString(563555269);
      this._leftBottomLabel.Size = new Size(56, 13);
      this._leftBottomLabel.TabIndex = 0;
      this._leftBottomLabel.Text = StringResources.GetString(563512065);
      //
      // _rightMiddleLabel
      //
      this._rightMiddleLabel.AutoSize = true;
      this._rightMiddleLabel.Location = new Point(378, 58);
      this._rightMiddleLabel.Name = StringResources.GetString(563555306);
      this._rightMiddleLabel.Size = new Size(49, 13);
      this._rightMiddleLabel.TabIndex = 0;
      this._rightMiddleLabel.Text = StringResources.GetString(563514608);
      //
      // _leftMiddleLabel
      //
      this._leftMiddleLabel.AutoSize = true;
      this._leftMiddleLabel.Location = new Point(53, 58);
      this._leftMiddleLabel.Name = StringResources.GetString(563553626);
      this._leftMiddleLabel.Size = new Size(44, 13);
      this._leftMiddleLabel.TabIndex = 0;
      this._leftMiddleLabel.Text = StringResources.GetString(563514593);
      //
      // _rightTopLabel
      //
      this._rightTopLabel.AutoSize = true;
      this._rightTopLabel.Location = new Point(378, 32);
      this._rightTopLabel.Name = StringResources.GetString(563567562);
      this._rightTopLabel.Size = new Size(90, 13);
      this._rightTopLabel.TabIndex = 0;
      this._rightTopLabel.Text = StringResources.GetString(563514579);
      //
      // _leftTopLabel
      //
      this._leftTopLabel.AutoSize = true;
      this._leftTopLabel.Location = new Point(53, 32);
      this._leftTopLabel.Name = StringResources.GetString(563553658);
      this._leftTopLabel.Size = new Size(110, 13);
      this._leftTopLabel.TabIndex = 0;
      this._leftTopLabel.Text = StringResources.GetString(563514572);
      //
      // _nameGroup
      //
      this._nameGroup.Controls.Add(this._TxNoBox);
      this._nameGroup.SetBorderColor(Color.White);
      this._nameGroup.Location = new Point(12, 69);
      this._nameGroup.Name = StringResources.GetString(563514530);
      this._nameGroup.Size = new Size(618, 76);
      this._nameGroup.TabIndex = 0;
      this._nameGroup.TabStop = false;
      this._nameGroup.Text = StringResources.GetString(563521705);
      //
      // _TxNoBox
      //
      this._TxNoBox.Location = new Point(24, 30);
      this._TxNoBox.MaxLength = 50;
      this._TxNoBox.Name = StringResources.GetString(563514515);
      this._TxNoBox.Size = new Size(576, 20);
      this._TxNoBox.TabIndex = 1;
      this._TxNoBox.TextChanged += new EventHandler(this.Fields_TextChanged);
      //
      // _valueTypeGroup
      //
      this._valueTypeGroup.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this._valueTypeGroup.Controls.Add(this._silverRadioButton);
      this._valueTypeGroup.Controls.Add(this._goldRadioButton);
      this._valueTypeGroup.SetBorderColor(Color.White);
      this._valueTypeGroup.Location = new Point(424, 5);
      this._valueTypeGroup.Name = StringResources.GetString(563525280);
      this._valueTypeGroup.Size = new Size(206, 45);
      this._valueTypeGroup.TabIndex = 10;
      this._valueTypeGroup.TabStop = false;
      this._valueTypeGroup.Text = StringResources.GetString(563525267);
      //
      // _silverRadioButton
      //
      this._silverRadioButton.AutoSize = true;
      this._silverRadioButton.Checked = true;
      this._silverRadioButton.Location = new Point(133, 19);
      this._silverRadioButton.Name = StringResources.GetString(563524943);
      this._silverRadioButton.Size = new Size(41, 17);
      this._silverRadioButton.TabIndex = 12;
      this._silverRadioButton.TabStop = true;
      this._silverRadioButton.Text = StringResources.GetString(563556616);
      this._silverRadioButton.UseVisualStyleBackColor = true;
      this._silverRadioButton.CheckedChanged += new EventHandler(this.RadioButton_CheckedChanged);
      //
      // _goldRadioButton
      //
      this._goldRadioButton.AutoSize = true;
      this._goldRadioButton.Location = new Point(22, 19);
      this._goldRadioButton.Name = StringResources.GetString(563524956);
      this._goldRadioButton.Size = new Size(63, 17);
      this._goldRadioButton.TabIndex = 11;
      this._goldRadioButton.Text = StringResources.GetString(563556392);
      this._goldRadioButton.UseVisualStyleBackColor = true;
      this._goldRadioButton.CheckedChanged += new EventHandler(this.RadioButton_CheckedChanged);
      //
      // EntryForm
      //
      this.AcceptButton = this.saveButton;
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.BackColor = SystemColors.Control;
      this.CancelButton = this.cancelButton;
      this.ClientSize = new Size(645, 382);
      this.Controls.Add(this.lastviewButton);
      this.Controls.Add(this.saveButton);
      this.Controls.Add(this.cancelButton);
      this.Controls.Add(this._valuesGroup);
      this.Controls.Add(this._nameGroup);
      this.Controls.Add(this._valueTypeGroup);
      this.Controls.Add(this._headerPanel);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = StringResources.GetString(563514500);
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.Manual;
      this.Text = StringResources.GetString(563514491);
      this.FormClosing += new FormClosingEventHandler(this.frmBakiyeFisKarti_FormClosing);
      this.Load += new EventHandler(this.Form_Load);
      this.LocationChanged += new EventHandler(this.frmBakiyeFisKarti_LocationChanged);
      this._headerPanel.ResumeLayout(false);
      this._headerPanel.PerformLayout();
      this._valuesGroup.ResumeLayout(false);
      this._valuesGroup.PerformLayout();
      this._nameGroup.ResumeLayout(false);
      this._nameGroup.PerformLayout();
      this._valueTypeGroup.ResumeLayout(false);
      this._valueTypeGroup.PerformLayout();
      this.ResumeLayout(false);
    }
}
