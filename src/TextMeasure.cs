/*
 * Measures a string's pixel size in a given font, using a Graphics taken from one hidden
 * UserControl that every call shares.
 */
using System.Drawing;
using System.Windows.Forms;

static class TextMeasure
{
    private static UserControl userControl = new UserControl();

    public static Size MeasureTextSize(string strContinut, Font font , StringFormat stringFormat)
    {
        Graphics graphics = userControl.CreateGraphics();
        // A width limit of 10000 sets where lines wrap; ToSize truncates the fractional SizeF.
        Size retSize= graphics.MeasureString(strContinut, font, 10000, stringFormat).ToSize();
        graphics.Dispose();
        return retSize;
    }
}
