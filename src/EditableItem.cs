using System.Drawing;

/// <summary>
/// One text field that EditableListControl draws and edits itself: its bounds, colours, font and
/// text, whether it has the focus, and its selection. The selection has two ends, each kept both as
/// a character index and as a pixel x: the caret (index jhr, x aiy) and the anchor (index jhz,
/// x jhq). Setters are the overloads aix(int) caret index, aix(float) anchor x, aiy(int) anchor
/// index and aiy(float) caret x.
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
    public string __n261196dfec4c7ff132f7059e() { return text; }

    /// <summary>Sets the text; the control moves the caret itself afterwards.</summary>
    public void __n261196dfec4c7ff132f7059e(string value) { text = value ?? string.Empty; }

    /// <summary>Font.</summary>
    public Font aix() { return font; }

    /// <summary>Gives or takes the focus.</summary>
    public void aix(bool value) { focused = value; }

    /// <summary>Caret index, kept within 0 and the text length.</summary>
    public void aix(int index) { caretIndex = Clamp(index); }

    /// <summary>Anchor x in pixels.</summary>
    public void aix(float x) { anchorX = x; }

    /// <summary>Anchor index, kept within 0 and the text length.</summary>
    public void aiy(int index) { anchorIndex = Clamp(index); }

    /// <summary>Caret x in pixels.</summary>
    public void aiy(float x) { caretX = x; }

    public float aiy() { return caretX; }

    public float jhq() { return anchorX; }

    public int jhr() { return caretIndex; }

    public int jhz() { return anchorIndex; }

    public bool jhs() { return focused; }

    public Rectangle jhw() { return bounds; }

    /// <summary>The rectangle the text is laid out in: the bounds inside the border.</summary>
    public RectangleF jhy()
    {
        RectangleF r = bounds;
        r.Inflate(-(borderWidth + 1), -(borderWidth + 1));
        return r;
    }

    public StringFormat jhx() { return format; }

    public Color aiz() { return backColor; }

    public Color aja() { return borderColor; }

    public int ajb() { return borderWidth; }

    public Color jht() { return foreColor; }

    public Color jia() { return selectionColor; }

    /// <summary>Whether the point lies in the field.</summary>
    public bool jid(Point point) { return bounds.Contains(point); }

    private int Clamp(int index)
    {
        return index < 0 ? 0 : (index > text.Length ? text.Length : index);
    }
}
