/*
 * Holds the last known bounds of each tracked window as process-wide static ints, each with a pair
 * of overloads. The no-argument overload returns the value and the one-argument overload replaces
 * it. LayoutXmlStore.GetFormData fills these from the settings file at startup, and
 * GetWindowBounds turns a form's type into a Rectangle built from the matching group. Values
 * missing from the file keep the initializers below. No setter validates or clamps, so negative or
 * oversized numbers from the file are returned as they are.
 */
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Sealed and holding only static members, so all state lives in the static fields and instances
/// carry none.
/// </summary>
internal sealed class WindowLayouts
{
    /// <summary>
    /// Editor values start at -1 rather than 0. Until the file supplies them, GetWindowBounds
    /// returns Rectangle(-1, -1, -1, -1) for a MainForm3.
    /// </summary>
    private static int _editorLeft = -1;
    private static int _editorTop = -1;
    private static int _editorWidth = -1;
    private static int _editorHeight = -1;
    /// <summary>
    /// Each following group starts at the origin with a fixed default size, for example Preview at
    /// 888 by 597. GetWindowBounds returns that default for the matching form when the file has no
    /// entry for it.
    /// </summary>
    private static int _previewLeft = 0;
    private static int _previewTop = 0;
    private static int _previewWidth = 888;
    private static int _previewHeight = 597;
    private static int _consoleLeft = 0;
    private static int _consoleTop = 0;
    private static int _consoleWidth = 827;
    private static int _consoleHeight = 615;
    private static int _toolLeft = 0;
    private static int _toolTop = 0;
    private static int _toolWidth = 800;
    private static int _toolHeight = 600;
    private static int _outputLeft = 0;
    private static int _outputTop = 0;
    private static int _outputWidth = 602;
    private static int _outputHeight = 534;
    /// <summary>
    /// Navigator has only a position, because LayoutXmlStore reads just Left and Top for its tag.
    /// GetWindowBounds has no branch that returns it.
    /// </summary>
    private static int _navigatorLeft = 0;
    private static int _navigatorTop = 0;
    private static int _explorerLeft = 0;
    private static int _explorerTop = 0;
    private static int _explorerWidth = 908;
    private static int _explorerHeight = 609;
    private static int _propertiesLeft = 0;
    private static int _propertiesTop = 0;
    private static int _propertiesWidth = 788;
    private static int _propertiesHeight = 707;
    private static int _projectLeft = 0;
    private static int _projectTop = 0;
    private static int _projectWidth = 800;
    private static int _projectHeight = 400;
    private static int _searchLeft = 0;
    private static int _searchTop = 0;
    private static int _searchWidth = 800;
    private static int _searchHeight = 400;
    /// <summary>
    /// Shell also stores only a position; GetWindowBounds combines it with the live form's Width
    /// and Height.
    /// </summary>
    private static int _shellLeft = 0;
    private static int _shellTop = 0;

    /// <summary>
    /// Each getter and setter share one name as overloads, and the setter stores the value without
    /// any check. Every pair below follows this pattern.
    /// </summary>
    public static int EditorLeft()
    {
        return _editorLeft;
    }

    public static void EditorLeft(int value)
    {
        _editorLeft = value;
    }

    public static int EditorTop()
    {
        return _editorTop;
    }

    public static void EditorTop(int value)
    {
        _editorTop = value;
    }

    public static int EditorWidth()
    {
        return _editorWidth;
    }

    public static void EditorWidth(int value)
    {
        _editorWidth = value;
    }

    public static int EditorHeight()
    {
        return _editorHeight;
    }

    public static void EditorHeight(int value)
    {
        _editorHeight = value;
    }

    public static int PreviewLeft()
    {
        return _previewLeft;
    }

    public static void PreviewLeft(int value)
    {
        _previewLeft = value;
    }

    public static int PreviewTop()
    {
        return _previewTop;
    }

    public static void PreviewTop(int value)
    {
        _previewTop = value;
    }

    public static int PreviewWidth()
    {
        return _previewWidth;
    }

    public static void PreviewWidth(int value)
    {
        _previewWidth = value;
    }

    public static int PreviewHeight()
    {
        return _previewHeight;
    }

    public static void PreviewHeight(int value)
    {
        _previewHeight = value;
    }

    public static int ConsoleLeft()
    {
        return _consoleLeft;
    }

    public static void ConsoleLeft(int value)
    {
        _consoleLeft = value;
    }

    public static int ConsoleTop()
    {
        return _consoleTop;
    }

    public static void ConsoleTop(int value)
    {
        _consoleTop = value;
    }

    public static int ConsoleWidth()
    {
        return _consoleWidth;
    }

    public static void ConsoleWidth(int value)
    {
        _consoleWidth = value;
    }

    public static int ConsoleHeight()
    {
        return _consoleHeight;
    }

    public static void ConsoleHeight(int value)
    {
        _consoleHeight = value;
    }

    public static int ToolLeft()
    {
        return _toolLeft;
    }

    public static void ToolLeft(int value)
    {
        _toolLeft = value;
    }

    public static int ToolTop()
    {
        return _toolTop;
    }

    public static void ToolTop(int value)
    {
        _toolTop = value;
    }

    public static int ToolWidth()
    {
        return _toolWidth;
    }

    public static void ToolWidth(int value)
    {
        _toolWidth = value;
    }

    public static int ToolHeight()
    {
        return _toolHeight;
    }

    public static void ToolHeight(int value)
    {
        _toolHeight = value;
    }

    public static int OutputLeft()
    {
        return _outputLeft;
    }

    public static void OutputLeft(int value)
    {
        _outputLeft = value;
    }

    public static int OutputTop()
    {
        return _outputTop;
    }

    public static void OutputTop(int value)
    {
        _outputTop = value;
    }

    public static int OutputWidth()
    {
        return _outputWidth;
    }

    public static void OutputWidth(int value)
    {
        _outputWidth = value;
    }

    public static int OutputHeight()
    {
        return _outputHeight;
    }

    public static void OutputHeight(int value)
    {
        _outputHeight = value;
    }

    public static int NavigatorLeft()
    {
        return _navigatorLeft;
    }

    public static void NavigatorLeft(int value)
    {
        _navigatorLeft = value;
    }

    public static int NavigatorTop()
    {
        return _navigatorTop;
    }

    public static void NavigatorTop(int value)
    {
        _navigatorTop = value;
    }

    public static int ExplorerLeft()
    {
        return _explorerLeft;
    }

    public static void ExplorerLeft(int value)
    {
        _explorerLeft = value;
    }

    public static int ExplorerTop()
    {
        return _explorerTop;
    }

    public static void ExplorerTop(int value)
    {
        _explorerTop = value;
    }

    public static int ExplorerWidth()
    {
        return _explorerWidth;
    }

    public static void ExplorerWidth(int value)
    {
        _explorerWidth = value;
    }

    public static int ExplorerHeight()
    {
        return _explorerHeight;
    }

    public static void ExplorerHeight(int value)
    {
        _explorerHeight = value;
    }

    public static int PropertiesLeft()
    {
        return _propertiesLeft;
    }

    public static void PropertiesLeft(int value)
    {
        _propertiesLeft = value;
    }

    public static int PropertiesTop()
    {
        return _propertiesTop;
    }

    public static void PropertiesTop(int value)
    {
        _propertiesTop = value;
    }

    public static int PropertiesWidth()
    {
        return _propertiesWidth;
    }

    public static void PropertiesWidth(int value)
    {
        _propertiesWidth = value;
    }

    public static int PropertiesHeight()
    {
        return _propertiesHeight;
    }

    public static void PropertiesHeight(int value)
    {
        _propertiesHeight = value;
    }

    public static int ProjectLeft()
    {
        return _projectLeft;
    }

    public static void ProjectLeft(int value)
    {
        _projectLeft = value;
    }

    public static int ProjectTop()
    {
        return _projectTop;
    }

    public static void ProjectTop(int value)
    {
        _projectTop = value;
    }

    public static int ProjectWidth()
    {
        return _projectWidth;
    }

    public static void ProjectWidth(int value)
    {
        _projectWidth = value;
    }

    public static int ProjectHeight()
    {
        return _projectHeight;
    }

    public static void ProjectHeight(int value)
    {
        _projectHeight = value;
    }

    public static int SearchLeft()
    {
        return _searchLeft;
    }

    public static void SearchLeft(int value)
    {
        _searchLeft = value;
    }

    public static int SearchTop()
    {
        return _searchTop;
    }

    public static void SearchTop(int value)
    {
        _searchTop = value;
    }

    public static int SearchWidth()
    {
        return _searchWidth;
    }

    public static void SearchWidth(int value)
    {
        _searchWidth = value;
    }

    public static int SearchHeight()
    {
        return _searchHeight;
    }

    public static void SearchHeight(int value)
    {
        _searchHeight = value;
    }

    public static int ShellLeft()
    {
        return _shellLeft;
    }

    public static void ShellLeft(int value)
    {
        _shellLeft = value;
    }

    public static int ShellTop()
    {
        return _shellTop;
    }

    public static void ShellTop(int value)
    {
        _shellTop = value;
    }

    /// <summary>
    /// Returns the stored bounds for a form as Rectangle(x, y, width, height), chosen by runtime
    /// type. The checks run in order and the first matching type wins. LeaveRequestForm2, every
    /// unlisted type and a null form match nothing and get an empty Rectangle with all four fields
    /// 0. Example: with no file entry, a ScheduleForm2 gets 0, 0, 888, 597.
    /// </summary>
    public static System.Drawing.Rectangle GetWindowBounds(System.Windows.Forms.Form form)
    {
        if (form is ProjectWindow)
        {
            return new System.Drawing.Rectangle(_projectLeft, _projectTop, _projectWidth, _projectHeight);
        }
        if (form is MainForm2)
        {
            return new System.Drawing.Rectangle(_searchLeft, _searchTop, _searchWidth, _searchHeight);
        }
        if (form is MainForm3)
        {
            return new System.Drawing.Rectangle(_editorLeft, _editorTop, _editorWidth, _editorHeight);
        }
        if (form is ScheduleForm2)
        {
            return new System.Drawing.Rectangle(_previewLeft, _previewTop, _previewWidth, _previewHeight);
        }
        if (form is WorkTemplateForm)
        {
            return new System.Drawing.Rectangle(_consoleLeft, _consoleTop, _consoleWidth, _consoleHeight);
        }
        if (form is ToolWindow)
        {
            return new System.Drawing.Rectangle(_toolLeft, _toolTop, _toolWidth, _toolHeight);
        }
        if (form is OutputWindow)
        {
            return new System.Drawing.Rectangle(_outputLeft, _outputTop, _outputWidth, _outputHeight);
        }
        if (form is MainForm5)
        {
            // ExplorerWidth and ExplorerHeight return the same fields that the other branches read
            // directly, so this branch yields the same numbers.
            return new System.Drawing.Rectangle(_explorerLeft, _explorerTop, ExplorerWidth(), ExplorerHeight());
        }
        if (form is MainForm)
        {
            return new System.Drawing.Rectangle(_propertiesLeft, _propertiesTop, _propertiesWidth, _propertiesHeight);
        }
        if (form is EntryForm)
        {
            // Width and Height come from the live form, so this type gets its stored position but
            // keeps its current size.
            return new System.Drawing.Rectangle(_shellLeft, _shellTop, form.Width, form.Height);
        }
        return new System.Drawing.Rectangle();
    }
}
