using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

/// <summary>
/// Draws a list of editable text items into one off-screen buffer and handles caret, selection,
/// focus, typing and deletion for the focused item. Text widths are always measured with the same
/// typographic StringFormat, so caret and selection pixels match the drawn text.
/// </summary>
public class EditableListControl : UserControl
{
    /// <summary> Коллекция объектов </summary>
    protected List<EditableItem> Items;
    /// <summary> Каретка ввода </summary>
    private InputCaret caret;
    /// <summary> Контекст создания буферизированного графического объекта </summary>
    private BufferedGraphicsContext bufferContext;
    /// <summary> Буфер элемента </summary>
    private  BufferedGraphics buffer;
    /// <summary> Атрибуты форматирования строки </summary>
    private  StringFormat stringFormat;
    /// <summary> Объект, над которым производились действия мышкой </summary>
    private EditableItem mouseItem;
    /// <summary> Хранит логический признак того, что была нажата клавиша мыши </summary>
    private  bool mousePressed;
    /// <summary> Хранит логический признак того, что действие начато с нажатой клавишей Shift </summary>
    private bool shiftSelecting;
    /// <summary> Контейнер компонентов </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Конструктор класса
    /// </summary>
    public EditableListControl()
    {
        InitializeComponent();
        // 24 only sets the starting capacity; Items grows as AddItem is called.
        Items = new List<EditableItem>(24);
        Initialize();
    }

    /// <summary>
    /// Конструктор класса
    /// </summary>
    /// <param name="initCapacity">Начальная емкость хранилища объектов</param>
    public EditableListControl(int initCapacity)
    {
        InitializeComponent();
        Items = new List<EditableItem>(initCapacity);
        Initialize();
    }

    /// <summary>
    /// Метод инициализации элемента
    /// </summary>
    private void Initialize()
    {
        stringFormat = new StringFormat(StringFormat.GenericTypographic);
        // Without this flag, trailing spaces measure as zero width, and the caret would not move
        // after a typed space.
        stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;

        // необходимо для своевременной очистки ресурсов при закрытии программы
        Application.ApplicationExit += new EventHandler(OnApplicationExit);

        // включаем двойную буферизацию (на всякий случай, если наследники будут перерисовываться
        // сами).
        this.SetStyle(ControlStyles.UserPaint, true);
        // Works together with the empty OnPaintBackground: Draw fills the whole buffer with
        // BackColor itself, so a separate erase would only cause flicker.
        this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

        // устанавливаем параметры буфера и выделяем под него память
        bufferContext = BufferedGraphicsManager.Current;
        // InitializeComponent has already set Size to 175x185, so this asks for 176x186. A
        // requested buffer larger than MaximumBuffer would not be kept in the context.
        bufferContext.MaximumBuffer = new Size(this.Width + 1, this.Height + 1);
        // The buffer is sized to the current ClientRectangle, so OnResize has to allocate it
        // again.
        buffer = bufferContext.Allocate(this.CreateGraphics(), this.ClientRectangle);
    }

    /// <summary>
    /// Добавление объекта в элемент
    /// </summary>
    /// <param name="obj">Объект добавления</param>
    /// <returns>Результат операции</returns>
    public bool AddItem(EditableItem obj)
    {
        // A null item returns false. The same item can be added twice, and adding an item does not
        // redraw.
        if (obj != null)
        {
            Items.Add(obj);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Установка фокуса на объект
    /// </summary>
    /// <param name="index">Контекст объекта, на котором необходимо установить фокус</param>
    public void SelectItem(int index)
    {
        // An out-of-range index is ignored and focus stays where it was.
        if ((index < 0) || (index >= Items.Count)) { return; }
        // убираем фокус с ранее активного объекта
        EditableItem active = GetFocusedItem();
        if (active != null)
        {
            active.SetFocused(false);
        }

        EditableItem obj = Items[index];
        if (caret == null)
        {
            caret = new InputCaret(this);
            caret.SetSize(new Size(1, obj.GetFont().Height));
            caret.SetPosition(new Point(0, 0));
        }
        obj.SetFocused(true);          // устанавливаем фокус на этот объект
        #region вызов метода, который перерасчитывает каретку
        // Must run before SelectCharacters, which takes the caret's X as its position.
        UpdateCaret(obj);
        #endregion
        #region меняем выделение
        SelectCharacters(obj, (float)caret.GetPosition().X);
        #endregion

        this.Refresh();
    }
    #region Windows-овские методы
    protected override void OnPaint(PaintEventArgs e)
    {
        // устанавливаем параметры рендеринга на будущее
        buffer.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
        // 12 is the top of the GDI+ TextContrast range of 0 to 12.
        buffer.Graphics.TextContrast = 12;
        // перерисовываем графические объекты
        Draw(buffer.Graphics);
        // выводим дополнительную графику наследников
        OnDraw(buffer.Graphics);
        // рендеринг
        buffer.Render(e.Graphics);
    }

    /// <summary>
    /// Left empty on purpose; see the AllPaintingInWmPaint style in Initialize.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs e) { }
    #endregion
    #region Методы перерисовки
    /// <summary>
    /// Метод перерисовки элемента контекстом Graphics
    /// </summary>
    /// <param name="Graph">Контекст Graphics</param>
    private void Draw(System.Drawing.Graphics Graph)
    {
        // очищаем фон
        Graph.FillRectangle(new SolidBrush(this.BackColor), Graph.ClipBounds);
        EditableItem x;
        // Items are painted in list order, so a later item covers an earlier one where they
        // overlap.
        for (int i = 0, j = Items.Count; i < j; i++)
        {
            x = Items[i];
            Draw(Graph, x);
        }
    }

    /// <summary>
    /// Метод перерисовки элемента
    /// </summary>
    /// <param name="Graph"> Контекст Graphics</param>
    /// <param name="Obj"> Объект</param>
    private void Draw(System.Drawing.Graphics Graph, EditableItem Obj)
    {
        if(Graph == null || Obj == null) { return;}
        Pen pen;
        float start, end;
        PointF point;
        Rectangle RECTANGLE = Obj.GetBounds();
        // An item with zero or negative width or height is not drawn at all.
        if (RECTANGLE.Width <= 0) { return; }
        else if (Obj.GetBounds().Height <= 0) { return; }
        // рисуем объект, сразу будет нарисован и фон
        Graph.FillRectangle(new SolidBrush(Obj.GetBackColor()), Obj.GetBounds());
        // если есть граница, то рисуем и её
        if (Obj.GetBorderWidth() > 0)
        {
            pen = new Pen(Obj.GetBorderColor(), Obj.GetBorderWidth());
            Graph.DrawRectangle(pen, Obj.GetBounds());
        }
        // рисуем выделение
        if (Obj.IsFocused())
        {
            // GetAnchorX() and GetCaretX() can come in either order. Ordering them keeps the fill width
            // non-negative.
            if (Obj.GetAnchorX() != Obj.GetCaretX())
            {
                if (Obj.GetAnchorX() < Obj.GetCaretX())
                {
                    start = Obj.GetAnchorX();
                    end = Obj.GetCaretX();
                }
                else
                {
                    start = Obj.GetCaretX();
                    end = Obj.GetAnchorX();
                }
                Graph.FillRectangle(new SolidBrush(Obj.GetSelectionColor()),
                    new RectangleF(start, GetTextOrigin(Obj).Y, end - start, (float)Obj.GetFont().Height));
            }
        }
        // выводим текст объекта, нельзя выводить, пока объект не получит метод FillRectangle
        // иначе объект будет закрашен поверх текста
        if (Obj.GetText() != null)
        {
            if (Obj.GetText().Length > 0)
            {
                point = GetTextOrigin(Obj);
                Graph.DrawString(Obj.GetText(), Obj.GetFont(),
                    new SolidBrush(Obj.GetForeColor()), point, stringFormat);
            }
        }

    }

    /// <summary>
    /// Метод перерисовки элемента
    /// </summary>
    /// <param name="Graph"> Контекст Graphics </param>
    protected virtual void OnDraw(System.Drawing.Graphics Graph) { }
    #endregion
    #region Методы, отвечающие за работу клавиатуры
    /// <summary>
    /// Обработка двойного клика
    /// </summary>
    /// <param name="e">Параметры мыши</param>
    protected override void OnDoubleClick(EventArgs e)
    {
        base.OnDoubleClick(e);
        Point point = new Point(((MouseEventArgs)e).X, ((MouseEventArgs)e).Y);
        // A double click outside every item gives null, and SelectAll and UpdateCaret both return
        // on null.
        EditableItem obj = FindItemAt(point);
        SelectAll(obj);
        UpdateCaret(obj);
        this.Refresh();
    }

    /// <summary>
    /// Предварительная обработка клавиатуры
    /// </summary>
    /// <param name="e">Параметры клавиатуры</param>
    protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
    {
        // позволяем обрабатывать KeyDown
        switch (e.KeyCode)
        {
            // Tab and the arrow keys normally move focus between controls. Marking them as input
            // keys sends them to OnKeyDown.
            case (Keys.Tab): { e.IsInputKey = true; break; }
            case (Keys.Left): { e.IsInputKey = true; break; }
            case (Keys.Up): { e.IsInputKey = true; break; }
            case (Keys.Right): { e.IsInputKey = true; break; }
            case (Keys.Down): { e.IsInputKey = true; break; }
        }
    }

    /// <summary>
    /// Изменение посимвольно
    /// </summary>
    /// <param name="e">Параметры клавиатуры</param>
    protected override void OnKeyDown(KeyEventArgs e)
    {
        EditableItem obj = GetFocusedItem();
        if (obj == null) { return; }
        switch (e.KeyCode)
        {
            case (Keys.Tab):
                // Focus wraps around. With 3 items, Tab on index 2 goes to 0 and Shift+Tab on
                // index 0 goes to 2.
                if (e.Shift) { obj = FocusPrevious(); }
                else { obj = FocusNext(); }
                break;
            case (Keys.Left):
            {
                if (obj.GetCaretIndex() > 0)
                {
                    #region установка каретки в позицию >
                    // Ctrl+Left goes straight to index 0, not one word back. Ctrl+Right goes to
                    // the end in the same way.
                    if (e.Control) { obj.SetCaretIndex(0); }
                    else { obj.SetCaretIndex(obj.GetCaretIndex() - 1); }
                    #endregion
                    #region выделение
                    // shiftSelecting has to be set before the SelectCharacters call at the end of
                    // this method, which reads it.
                    if (e.Shift) { shiftSelecting = true; }
                    else { shiftSelecting = false; }
                    #endregion
                }
                break;
            }
            case (Keys.Right):
            {
                if (obj.GetCaretIndex() < obj.GetText().Length)
                {
                    #region установка каретки в позицию <
                    if (e.Control) { obj.SetCaretIndex(obj.GetText().Length); }
                    else { obj.SetCaretIndex(obj.GetCaretIndex() + 1); }
                    #endregion
                    #region выделение
                    if (e.Shift) { shiftSelecting = true; }
                    else { shiftSelecting = false; }
                    #endregion
                }
                break;
            }
            case (Keys.Home):
            {
                #region установка каретки в позицию |<
                // Home and End set the index without a range check, because 0 and Length are
                // always valid.
                obj.SetCaretIndex(0);
                #endregion
                #region выделение
                if (e.Shift) { shiftSelecting = true; }
                else { shiftSelecting = false; }
                #endregion
                break;
            }
            case (Keys.End):
            {
                #region установка каретки в позицию >|
                obj.SetCaretIndex(obj.GetText().Length);
                #endregion
                #region выделение
                if (e.Shift) { shiftSelecting = true; }
                else { shiftSelecting = false; }
                #endregion
                break;
            }
            case (Keys.Delete):
            {
                if (obj.GetCaretIndex() != obj.GetAnchorIndex())
                {
                    #region удаление выделенной последовательности
                    // With a selection, Delete reuses the backspace path in OnKeyPress, which
                    // removes the selected range.
                    OnKeyPress(new KeyPressEventArgs((char)8));
                    #endregion
                }
                else if (obj.GetCaretIndex() < obj.GetText().Length)
                {
                    #region установка каретки в позицию >
                    // Delete with no selection calls SetCaretIndex with GetCaretIndex() + 1 and then sends backspace,
                    // which cuts the character before GetCaretIndex(). Nothing happens at the end of the
                    // text.
                    obj.SetCaretIndex(obj.GetCaretIndex() + 1);
                    #endregion
                    #region удаление
                    OnKeyPress(new KeyPressEventArgs((char)8));
                    #endregion
                }
                break;
            }
            // Every other key returns before the caret update and redraw. Typed characters are
            // handled in OnKeyPress.
            default: { return; }
        }
        #region перерасчет каретки
        UpdateCaret(obj);
        #endregion
        #region меняем выделение
        // The caret's X is passed as if it were a mouse position, so keyboard moves go through the
        // same selection code as the mouse.
        SelectCharacters(obj, (float)caret.GetPosition().X);
        #endregion
        this.Refresh();
    }

    /// <summary>
    /// Ввод символов
    /// </summary>
    /// <param name="e">Действия клавиатуры</param>
    protected override void OnKeyPress(KeyPressEventArgs e)
    {
        EditableItem obj = GetFocusedItem();
        if (obj == null) { return; }
        if (caret == null) { return; }
        // убираем каретку
        caret.Hide();
        // выполняем операцию
        switch (e.KeyChar)
        {
            #region Удаление
            // 8 is backspace.
            case (char)8:
            {
                if (obj.GetCaretIndex() != obj.GetAnchorIndex())
                {
                    #region Удаляем последовательность
                    DeleteSelection(obj);
                    #endregion
                }
                else if (obj.GetCaretIndex() > 0)
                {
                    #region обычное удаление
                    // Removes the one character before GetCaretIndex(); at index 0 the branch is skipped and
                    // the text stays unchanged.
                    obj.SetText(obj.GetText().Substring(0, obj.GetCaretIndex() - 1) + obj.GetText().Substring(obj.GetCaretIndex()));
                    #endregion
                    #region установка каретки влево
                    obj.SetCaretIndex(obj.GetCaretIndex() - 1);
                    #endregion
                }
                break;
            }
            #endregion

            // Tab, line feed and carriage return are swallowed so they never get inserted into the
            // text.
            case ((char)9): { break; }
            case ((char)10): { break; }
            case ((char)13): { break; }

            #region Печать, а также другие действия
            default:
            {
                // действия в следующих случаях:
                // a) контрол, зажатый по отдельности
                // б) контрол, шифт вместе по отдельности не входит в эти случаи
                if (Control.ModifierKeys != (Keys.Shift | Keys.Control))
                {
                    if (Control.ModifierKeys == Keys.Control)
                    {
                        // Control + (Char)1 - это выделение всего текста
                        if (e.KeyChar == (char)1)
                        {
                            #region расчет начальной позиции каретки
                            SelectAll(obj);
                            #endregion
                            #region перерасчет каретки
                            UpdateCaret(obj);
                            this.Refresh();
                            #endregion
                            caret.Show();              // ставим каретку
                            // Returning here skips the SelectCharacters call at the end. With
                            // neither mousePressed nor shiftSelecting set, that call passes the
                            // same values to SetCaretX and SetAnchorX and would cancel the select-all.
                            return;
                        }
                    }
                    else
                    {
                        #region удаляем выделение, если есть
                        // A typed character replaces the selection before it is inserted.
                        if (obj.GetCaretIndex() != obj.GetAnchorIndex()) { DeleteSelection(obj); }
                        #endregion
                        #region добавление символа
                        // если каретка в конце текста
                        if (obj.GetCaretIndex() == obj.GetText().Length)
                            // просто добавляем символы
                            obj.SetText(obj.GetText() + e.KeyChar);
                        // если каретка в любом другом случае
                        else
                        {
                            // добавляем символ
                            obj.SetText(obj.GetText().Substring(0, obj.GetCaretIndex()) + e.KeyChar + obj.GetText().Substring(obj.GetCaretIndex()));
                        }
                        // The character goes in at index GetCaretIndex(). For "ac" at index 1, typing b
                        // gives "abc", then SetCaretIndex is called with 2.
                        obj.SetCaretIndex(obj.GetCaretIndex() + 1);
                        #endregion
                    }
                }
                break;
            }
            #endregion
        }
        // перерасчет каретки
        UpdateCaret(obj);
        // изменяем выделение
        SelectCharacters(obj, (float)caret.GetPosition().X);
        this.Refresh();
        caret.Show();              // ставим каретку
    }

    /// <summary>
    /// Обработка отжатой клавиши
    /// </summary>
    /// <param name="e">Действия клавиатуры</param>
    protected override void OnKeyUp(KeyEventArgs e)
    {
        // Releasing Shift ends keyboard extension, so the next plain arrow collapses the
        // selection.
        if (e.KeyCode == Keys.ShiftKey) { shiftSelecting = false; }
    }
    #endregion 
    #region Методы взаимодействия в изменении размеров окна
    /// <summary>
    /// Метод обрабатывает изменения в размере элемента
    /// </summary>
    /// <param name="e">Параметры того, что это событие вызвано</param>
    protected override void OnResize(EventArgs e)
    {
        base.OnResize(e);
        // InitializeComponent sets Size before Initialize has run, which calls this while
        // bufferContext is still null.
        if (bufferContext != null)
        {
            bufferContext.MaximumBuffer = new Size(this.Width + 1, this.Height + 1);
            // The old buffer is released before a new one is allocated at the new client size.
            if (buffer != null) { buffer.Dispose(); }
            buffer = bufferContext.Allocate(this.CreateGraphics(), this.ClientRectangle);
            this.Refresh();
        }
    }
    #endregion
    #region Методы, отвечающие за выделение объекта
    /// <summary>
    /// Метод обрабатывает нажатие клавиши мыши
    /// </summary>
    /// <param name="e">Аргументы действия мыши</param>
    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        Point point = new Point(e.X, e.Y);
        mouseItem = FindItemAt(point);
        if (mouseItem != null)
        {
            // The caret is created on the first click on an item: 1 pixel wide and as tall as that
            // item's GetFont().
            if (caret == null)
            {
                caret = new InputCaret(this);
                caret.SetSize(new Size(1, mouseItem.GetFont().Height));
                caret.SetPosition(new Point(0, 0));
            }
            ClearFocus();          // убираем выделение с активных объектов
            mouseItem.SetFocused(true);
            // This runs while mousePressed is still false, so the click itself sets both ends at
            // the click point. A later drag then moves only one end.
            SelectCharacters(mouseItem, (float)e.X);
            #region перерасчет каретки
            UpdateCaret(mouseItem);
            #endregion
            this.Refresh();
            if (e.Button == MouseButtons.Left)
            {
                // Only a left-button press turns on drag selection in OnMouseMove.
                mousePressed = true;
            }
        }
        else
        {
            // A click outside every item destroys the caret. OnKeyPress then returns early until
            // an item is clicked again.
            if (caret != null)
            {
                caret.Destroy();
                caret = null;
            }
            ClearFocus();          // убираем выделение с активных объектов
            this.Refresh();
        }
    }

    /// <summary>
    /// Метод обрабатывает отжатие клавиши мыши
    /// </summary>
    /// <param name="e">Аргументы действия мыши</param>
    protected override void OnMouseUp(MouseEventArgs e)
    {
        base.OnMouseUp(e);
        if (e.Button == MouseButtons.Left)
        {
            // Only releasing the left button ends the drag; other buttons leave it active.
            mousePressed = false;
            mouseItem = null;
        }
    }

    /// <summary>
    /// Метод обрабатывает перемещение мышки
    /// </summary>
    /// <param name="e">Аргументы действия мыши</param>
    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);
        if (mousePressed == true)
        {
            if (mouseItem != null)
            {
                SelectCharacters(mouseItem, (float)e.X);
                #region перерасчет каретки
                UpdateCaret(mouseItem);
                #endregion
                this.Refresh();
            }
        }
        //смена курсора
        {
            Point point = new Point(e.X, e.Y);
            EditableItem obj;
            obj = FindItemAt(point);
            // перевод курсора
            if (obj != null)
            {
                // Only Default and IBeam are swapped, so any other cursor set on the control is
                // left alone.
                if (this.Cursor == Cursors.Default) { this.Cursor = Cursors.IBeam; }
            }
            else
            {
                if (this.Cursor == Cursors.IBeam) { this.Cursor = Cursors.Default; }
            }
        }
    }
    #endregion
    #region Вспомогательные методы
    /// <summary>
    /// Метод вычисляет точку начала вывода текста
    /// </summary>
    /// <param name="obj">Объект для прорисовки</param>
    private Point GetTextOrigin(EditableItem obj)
    {
        RectangleF RECTANGLE = obj.GetTextBounds();
        System.Drawing.Graphics Graph = this.CreateGraphics();           // контекст Graphics
        SizeF COORD = MeasureText(Graph, obj.GetFont(), obj.GetText(), PointF.Empty);
        Graph.Dispose();
        #region задание коорд.
        float X = RECTANGLE.X, Y = RECTANGLE.Y;
        // по X
        if ((int)obj.GetFormat().Alignment == (int)StringAlignment.Near) { X = RECTANGLE.X; }
        else if (obj.GetFormat().Alignment == StringAlignment.Far)
        {
            float x = RECTANGLE.X + RECTANGLE.Width - COORD.Width;
            // Text wider than the rectangle stays on the left edge. With X 10, width 100 and text
            // 120 wide, x would be -10, so X stays 10.
            if (x > RECTANGLE.X) { X = x; }
        }
        else if (obj.GetFormat().Alignment == StringAlignment.Center)
        {
            // With X 10, width 100 and text 40 wide: Far gives 70 and Center gives 40.
            float x = RECTANGLE.X + (RECTANGLE.Width - COORD.Width) / 2;
            if (x > RECTANGLE.X) { X = x; }
        }
        // по Y
        if ((int)obj.GetFormat().LineAlignment == (int)StringAlignment.Near) { Y = RECTANGLE.Y; }
        else if (obj.GetFormat().LineAlignment == StringAlignment.Far)
        {
            // Empty text measures zero height, so the font height is used instead. This keeps the
            // caret of an empty field at the same vertical spot as typed text.
            if (COORD.Height == 0) { COORD.Height = (float)obj.GetFont().Height; }
            float y = RECTANGLE.Y + RECTANGLE.Height - COORD.Height;
            if (y > RECTANGLE.Y) { Y = y; }
        }
        else if (obj.GetFormat().LineAlignment == StringAlignment.Center)
        {
            if (COORD.Height == 0) { COORD.Height = (float)obj.GetFont().Height; }
            float y = RECTANGLE.Y + (RECTANGLE.Height - COORD.Height) / 2;
            if (y > RECTANGLE.Y) { Y = y; }
        }
        #endregion
        // Coordinates are rounded to whole pixels, so the caret and selection snap to integers.
        return new Point((int)Math.Round(X), (int)Math.Round(Y));
    }

    /// <summary>
    /// Метод выделяет все буквы обьекта
    /// </summary>
    /// <param name="obj">Объект соответств. типа</param>
    private void SelectAll(EditableItem obj)
    {
        if (obj == null) { return; }
        if (obj.GetText() == null) { return; }
        if (obj.GetText().Length <= 0) { return; }
        // выделяем все
        System.Drawing.Graphics Graph = this.CreateGraphics();           // контекст Graphics
        SizeF COORD = MeasureText(Graph, obj.GetFont(), obj.GetText(),
            (PointF)GetTextOrigin(obj));
        Graph.Dispose();
        // The float calls get pixel positions: the text origin X, and origin plus the full text
        // width. The int calls get character indexes 0 and Length.
        obj.SetAnchorX((float)GetTextOrigin(obj).X);
        obj.SetCaretX(obj.GetAnchorX() + COORD.Width);
        // начало выделения в позицию |<
        obj.SetAnchorIndex(0);
        // каретка в позицию >|
        obj.SetCaretIndex(obj.GetText().Length);
    }
    #region вспомогательные методы для работы с кареткой
    /// <summary>
    /// Метод высчитывает новые координаты каретки
    /// </summary>
    /// <param name="obj">Объект для пересчитывания каретки</param>
    private void UpdateCaret(EditableItem obj)
    {
        if ((caret == null) || (obj == null)) { return; }
        Point pointOnStart = GetTextOrigin(obj);
        if (obj.GetText() != null)
        {
            if (obj.GetText().Length > 0)
            {
                // GetCaretIndex() must lie between 0 and Length, or Substring throws.
                string str = obj.GetText().Substring(0, obj.GetCaretIndex());
                System.Drawing.Graphics Graph = this.CreateGraphics();           // контекст Graphics
                SizeF COORD = MeasureText(Graph, obj.GetFont(), str, (PointF)GetTextOrigin(obj));
                Graph.Dispose();
                // With origin X 10 and the prefix measuring 23.6 wide, the caret goes to
                // Math.Round(33.6) = 34.
                caret.SetPosition(new Point((int)Math.Round(pointOnStart.X + COORD.Width),
                    pointOnStart.Y));
                return;
            }
        }
        // Null or empty text puts the caret at the text origin.
        caret.SetPosition(new Point(pointOnStart.X, pointOnStart.Y));
    }
    #endregion

    /// <summary>
    /// обработка события ApplicationExit (при выходе из приложения)
    /// </summary>
    /// <param name="sender">AppDomain</param>
    /// <param name="e">аргументы</param>
    private void OnApplicationExit(object sender, EventArgs e)
    {
        // утилизация ресурсов
        if (buffer != null) { buffer.Dispose(); }
    }

    /// <summary>
    /// Метод выделяет необходимые буквы обьекта
    /// </summary>
    /// <param name="obj">Объект для выделения</param>
    /// <param name="mouse">Положение курсора</param>
    private  void SelectCharacters(EditableItem obj, float mouse)
    {
        // Turns a pixel X into a character boundary. A position left of the text gives index 0,
        // and a position past its end gives Length.
        int start = GetTextOrigin(obj).X;
        System.Drawing.Graphics Graph = this.CreateGraphics();           // контекст Graphics
        // каретка с левой позиции
        if (mouse <= start)
        {
            // While dragging or extending with Shift, only SetCaretX and SetCaretIndex are called. The
            // SetAnchorX and SetAnchorIndex values from before are left untouched.
            if ((mousePressed == true) || (shiftSelecting == true))
            {
                obj.SetCaretX((float)start);     // начало выделения
                obj.SetCaretIndex(0);           // каретка в позицию |<
            }
            else
            {
                // Otherwise the caret and anchor setters all get the same values, which
                // leaves no range between them.
                obj.SetCaretX((float)start);     // начало выделения
                obj.SetAnchorX((float)start);
                obj.SetAnchorIndex(0);           // каретка в позицию |<
                obj.SetCaretIndex(0);
            }
        }
        else
        {
            SizeF COORD;
            COORD = MeasureText(Graph, obj.GetFont(), obj.GetText(), (PointF)GetTextOrigin(obj));
            #region каретка с правой позиции
            if (mouse > start + COORD.Width)
            {
                if ((mousePressed == true) || (shiftSelecting == true))
                {
                    obj.SetCaretX(start + COORD.Width);       // начало выделения
                    obj.SetCaretIndex(obj.GetText().Length);               // каретка в позицию >|
                }
                else
                {
                    obj.SetCaretX(start + COORD.Width); // начало выделения
                    obj.SetAnchorX(start + COORD.Width);
                    obj.SetAnchorIndex(obj.GetText().Length);   // каретка в позицию >|
                    obj.SetCaretIndex(obj.GetText().Length);
                }
            }
            #endregion
            #region каретка внутри
            else
            {
                float position = start;         // начало полоски выделения
                float end = 0;                  // конец полоски выделения
                // Widens the prefix one character at a time until it reaches the mouse, then takes
                // the nearer boundary. Example: start 10, "a" ends at 17, "ab" at 25, mouse at 20.
                // Left is 3 and right is 5, so index 1 is chosen.
                for (int i = 1, j = obj.GetText().Length; i <= j; i++)
                {
                    string str = obj.GetText().Substring(0, i);
                    COORD = MeasureText(Graph, obj.GetFont(), str, (PointF)GetTextOrigin(obj));
                    end = start + COORD.Width;
                    if (end < mouse)  { position = end; }
                    else
                    {
                        float left = mouse - position;   // отрезок от начала к курсору
                        float right = end - mouse;              // отрезок от курсора к концу
                        // On an exact tie, the result depends on direction. To the right of GetAnchorX(),
                        // the earlier boundary wins. Otherwise, and when not dragging, the later
                        // one wins.
                        if ((mousePressed == true) || (shiftSelecting == true))            // если нажата левая клавиша
                        {
                            // если мышь спереди, а не сзади выделяемого объекта
                            if (mouse > obj.GetAnchorX())
                            {
                                if (left > right)
                                {
                                    obj.SetCaretX(end);     // начало выделения
                                    obj.SetCaretIndex(i);           // каретка в позиции >
                                    break;
                                }
                                else
                                {
                                    obj.SetCaretX(position);     // начало выделения
                                    obj.SetCaretIndex(i - 1);           // каретка в позиции >
                                    break;
                                }
                            }
                            else
                            {
                                if (right > left)
                                {
                                    obj.SetCaretX(position);     // начало выделения
                                    obj.SetCaretIndex(i - 1);           // каретка в позиции >
                                    break;
                                }
                                else
                                {
                                    obj.SetCaretX(end);     // начало выделения
                                    obj.SetCaretIndex(i);           // каретка в позиции >
                                    break;
                                }
                            }
                        }
                        else
                        {
                            if (left < right)
                            {
                                obj.SetCaretX(position);     // начало выделения
                                obj.SetAnchorX(position);
                                obj.SetAnchorIndex(i - 1);           // каретка в позиции >
                                obj.SetCaretIndex(i - 1);
                                break;
                            }
                            else
                            {
                                obj.SetCaretX(end);     // начало выделения
                                obj.SetAnchorX(end);
                                obj.SetAnchorIndex(i);           // каретка в позиции >
                                obj.SetCaretIndex(i);
                                break;
                            }
                        }
                    }
                }
            }
            #endregion
        }
        Graph.Dispose();
    }

    /// <summary>
    /// Метод, который удаляет выделение
    /// </summary>
    /// <param name="obj">Объект</param>
    private void DeleteSelection(EditableItem obj)
    {
        // узнаем точки пересечения
        int start;
        int end;
        // GetAnchorIndex() and GetCaretIndex() can come in either order. Ordering them keeps both Substring calls
        // valid.
        if (obj.GetAnchorIndex() < obj.GetCaretIndex())
        {
            start = obj.GetAnchorIndex();
            end = obj.GetCaretIndex();
        }
        else
        {
            start = obj.GetCaretIndex();
            end = obj.GetAnchorIndex();
        }
        // For "hello" with 1 and 4 this keeps "h" + "o" = "ho", then calls SetCaretIndex with 1.
        string str1 = obj.GetText().Substring(0, start);
        string str2 = obj.GetText().Substring(end);
        obj.SetText(str1 + str2);
        // перемещаем каретку в ее новое положение
        obj.SetCaretIndex(start);
        // убираем выделение
        obj.SetCaretX(0f);
        obj.SetAnchorX(0f);
    }

    /// <summary>
    /// Метод, который возвращает актуальный объект, над которым нажата клавиша мыши
    /// </summary>
    /// <param name="point">Точка, которую необходимо найти</param>
    /// <returns>Объект</returns>
    private EditableItem FindItemAt(Point point)
    {
        int count = Items.Count;
        for (int i = 0; i < count; i++)
        {
            // When items overlap, the first match in list order wins, which is the one painted
            // underneath.
            if (Items[i].Contains(point)) { return Items[i]; }
        }
        return null;
    }

    /// <summary>
    /// Метод, который возвращает активный объект, над которым нажата клавиша мыши
    /// </summary>
    /// <returns>Объект</returns>
    private EditableItem GetFocusedItem()
    {
        int count = Items.Count;
        for (int i = 0; i < count; i++)
        {
            // Only the first item with IsFocused() true counts, even if several report it.
            if (Items[i].IsFocused()) { return Items[i]; }
        }
        return null;
    }

    /// <summary>
    /// Убрать выделение с объектов
    /// </summary>
    private void ClearFocus()
    {
        int count = Items.Count;
        for (int i = 0; i < count; i++)
        {
            Items[i].SetFocused(false);                                         // объект без фокуса
        }
    }

    /// <summary>
    /// Перевести фокус
    /// </summary>
    /// <returns>Сфокусированный объект</returns>
    private EditableItem FocusNext()
    {
        #region ищем индекс
        // A negative index means the list is empty; no focus moves and null is returned.
        int index = GetFocusedIndex();
        if (index < 0) { return null; }
        #endregion
        Items[index].SetFocused(false);
        if (index < Items.Count - 1) { index++; }
        else { index = 0; }
        #region выделяем нужный объект
        Items[index].SetFocused(true);
        #endregion
        return Items[index];
    }
    /// <summary>
    /// Перевести фокус
    /// </summary>
    /// <returns>Сфокусированный объект</returns>
    private EditableItem FocusPrevious()
    {
        #region ищем индекс
        int index = GetFocusedIndex();
        if (index < 0) { return null; }
        #endregion
        Items[index].SetFocused(false);
        if (index > 0) { index--; }
        else { index = Items.Count - 1; }
        #region выделяем нужный объект
        Items[index].SetFocused(true);
        #endregion
        return Items[index];
    }

    /// <summary>
    /// Метод, который возвращает индекс объекта, на котором установлен фокус
    /// </summary>
    /// <returns>Индекс</returns>
    private int GetFocusedIndex()
    {
        if (Items.Count < 1) { return -1; }
        int count = Items.Count;
        for (int i = 0; i < count; i++)
        {
            if (Items[i].IsFocused()) { return i; }
        }
        return 0;
    }

    /// <summary>
    /// Метод определения размеров текста
    /// </summary>
    /// <param name="Graph">Контекст Graphics</param>
    /// <param name="font">Шрифт текста</param>
    /// <param name="s">Текст</param>
    /// <param name="point">Точка вывода</param>
    /// <returns>Размеры текста</returns>
    private SizeF MeasureText(
    System.Drawing.Graphics Graph, Font font, string s,
    PointF point)
    {
        // Always uses the shared stringFormat so measurements agree with how Draw renders the
        // text.
        return Graph.MeasureString(s, font, point, stringFormat);
    }
    #endregion

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The 175x185 size set here is what Initialize uses to size the first buffer. Setting it also
    /// triggers OnResize before bufferContext exists.
    /// </summary>
    private void InitializeComponent()
    {
        this.SuspendLayout();
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Font = new System.Drawing.Font(StringResources.esp(563558342), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        this.Name = StringResources.esp(563406346);
        this.Size = new System.Drawing.Size(175, 185);
        this.ResumeLayout(false);
    }
}
