using System.Drawing;

/// <summary>
/// One text field that EditableListControl draws and edits itself: its bounds, colours, font and
/// text, whether it has the focus, and its selection. The selection has two ends, each kept both as
/// a character index and as a pixel x: the caret and the anchor.
/// </summary>
public class EditableItem
{
    private string text;
    private Font font;
    private bool focused;
    private int caretIndex;
    private int anchorIndex;
    private float anchorX;
    private float caretX;
    private Rectangle bounds;
    private StringFormat format;
    private Color backColor = Color.White;
    private Color borderColor = Color.Black;
    private int borderWidth = 1;
    private Color foreColor = Color.Black;
    private Color selectionColor = Color.LightSkyBlue;

    /// <summary>
    /// A field in bounds with the given font and text, drawn left-aligned and centred vertically.
    /// </summary>
    public EditableItem(Rectangle bounds, Font font, string text)
    {
        this.bounds = bounds;
        this.font = font;
        this.text = text ?? string.Empty;
        format = new StringFormat();
        format.Alignment = StringAlignment.Near;
        format.LineAlignment = StringAlignment.Center;
    }

    /// <summary>Text.</summary>
    public string GetText() { return text; }

    /// <summary>Sets the text; the control moves the caret itself afterwards.</summary>
    public void SetText(string value) { text = value ?? string.Empty; }

    /// <summary>Font.</summary>
    public Font GetFont() { return font; }

    /// <summary>Gives or takes the focus.</summary>
    public void SetFocused(bool value) { focused = value; }

    /// <summary>Caret index, kept within 0 and the text length.</summary>
    public void SetCaretIndex(int index) { caretIndex = Clamp(index); }

    /// <summary>Anchor x in pixels.</summary>
    public void SetAnchorX(float x) { anchorX = x; }

    /// <summary>Anchor index, kept within 0 and the text length.</summary>
    public void SetAnchorIndex(int index) { anchorIndex = Clamp(index); }

    /// <summary>Caret x in pixels.</summary>
    public void SetCaretX(float x) { caretX = x; }

    public float GetCaretX() { return caretX; }

    public float GetAnchorX() { return anchorX; }

    public int GetCaretIndex() { return caretIndex; }

    public int GetAnchorIndex() { return anchorIndex; }

    public bool IsFocused() { return focused; }

    public Rectangle GetBounds() { return bounds; }

    /// <summary>The rectangle the text is laid out in: the bounds inside the border.</summary>
    public RectangleF GetTextBounds()
    {
        RectangleF r = bounds;
        r.Inflate(-(borderWidth + 1), -(borderWidth + 1));
        return r;
    }

    public StringFormat GetFormat() { return format; }

    public Color GetBackColor() { return backColor; }

    public Color GetBorderColor() { return borderColor; }

    public int GetBorderWidth() { return borderWidth; }

    public Color GetForeColor() { return foreColor; }

    public Color GetSelectionColor() { return selectionColor; }

    /// <summary>Whether the point lies in the field.</summary>
    public bool Contains(Point point) { return bounds.Contains(point); }

    private int Clamp(int index)
    {
        return index < 0 ? 0 : (index > text.Length ? text.Length : index);
    }
}
