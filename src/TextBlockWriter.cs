using System;
using System.Collections.Generic;
using PdfSharp.Drawing;

/// <summary>
/// Draws text wrapped at word boundaries to fit a rectangle, as a block aligned in that rectangle
/// by the given format (XGraphics.DrawString draws only one line).
/// </summary>
internal sealed class TextBlockWriter
{
    private XGraphics graphics;

    public TextBlockWriter(XGraphics graphics)
    {
        this.graphics = graphics;
    }

    public void DrawString(string text, XFont font, XBrush brush, XRect rect)
    {
        DrawString(text, font, brush, rect, XStringFormats.TopLeft);
    }

    /// <summary>
    /// Draws the text from its top-left corner at (x, y), one line per line break.
    /// </summary>
    public void DrawString(string text, XFont font, XBrush brush, double x, double y)
    {
        if (String.IsNullOrEmpty(text))
            return;
        double lineHeight = font.GetHeight();
        foreach (string line in text.Replace("\r", "").Split('\n'))
        {
            graphics.DrawString(line, font, brush, new XRect(x, y, graphics.MeasureString(line, font).Width, lineHeight), XStringFormats.TopLeft);
            y += lineHeight;
        }
    }

    public void DrawString(string text, XFont font, XBrush brush, XRect rect, XStringFormat format)
    {
        if (String.IsNullOrEmpty(text))
            return;
        List<string> lines = BreakLines(text, font, rect.Width);
        double lineHeight = font.GetHeight();
        double blockHeight = lineHeight * lines.Count;
        double y = rect.Top;
        if (format.LineAlignment == XLineAlignment.Center)
            y += (rect.Height - blockHeight) / 2;
        else if (format.LineAlignment == XLineAlignment.Far)
            y += rect.Height - blockHeight;

        XStringFormat lineFormat = new XStringFormat();
        lineFormat.Alignment = format.Alignment;
        lineFormat.LineAlignment = XLineAlignment.Near;
        foreach (string line in lines)
        {
            graphics.DrawString(line, font, brush, new XRect(rect.Left, y, rect.Width, lineHeight), lineFormat);
            y += lineHeight;
        }
    }

    /// <summary>
    /// Draws from the top of the rectangle as many wrapped lines as fit in its height; the lines
    /// that do not fit come back in rest (null when everything fits).
    /// </summary>
    public void DrawString(string text, XFont font, XBrush brush, XRect rect, XStringFormat format, out string rest)
    {
        rest = null;
        if (String.IsNullOrEmpty(text))
            return;
        List<string> lines = BreakLines(text, font, rect.Width);
        double lineHeight = font.GetHeight();
        int fit = Math.Max(0, (int)(rect.Height / lineHeight));
        if (fit < lines.Count)
        {
            rest = String.Join("\n", lines.GetRange(fit, lines.Count - fit).ToArray());
            lines.RemoveRange(fit, lines.Count - fit);
        }
        XStringFormat lineFormat = new XStringFormat();
        lineFormat.Alignment = format.Alignment;
        lineFormat.LineAlignment = XLineAlignment.Near;
        double y = rect.Top;
        foreach (string line in lines)
        {
            graphics.DrawString(line, font, brush, new XRect(rect.Left, y, rect.Width, lineHeight), lineFormat);
            y += lineHeight;
        }
    }

    private List<string> BreakLines(string text, XFont font, double width)
    {
        List<string> lines = new List<string>();
        foreach (string paragraph in text.Replace("\r", "").Split('\n'))
        {
            string line = String.Empty;
            foreach (string word in paragraph.Split(' '))
            {
                string candidate = line.Length == 0 ? word : line + " " + word;
                if (line.Length > 0 && graphics.MeasureString(candidate, font).Width > width)
                {
                    lines.Add(line);
                    line = word;
                }
                else
                {
                    line = candidate;
                }
            }
            lines.Add(line);
        }
        return lines;
    }
}
