using System.Collections.Generic;
using System.Text;

/// <summary>
/// The snapshots of a document, oldest first, with the one now shown: Undo steps back, Redo
/// forward, and a new snapshot drops those that were undone. Labels describe the steps.
/// </summary>
internal sealed class UndoStack
{
    private List<StateItem> items = new List<StateItem>();

    private int current = -1;

    private List<string> labels = new List<string>();

    public UndoStack()
    {
    }

    /// <summary>
    /// Keeps a copy of the snapshot, so later edits of what was pushed leave the history as it is.
    /// </summary>
    public void Push(StateItem item)
    {
        items.RemoveRange(current + 1, items.Count - current - 1);
        items.Add((StateItem)item.Clone());
        current = items.Count - 1;
    }

    /// <summary>
    /// A copy of the snapshot now shown, so editing what it restores leaves the history as it is.
    /// </summary>
    public StateItem Pop()
    {
        return (StateItem)items[current].Clone();
    }

    public void Undo()
    {
        if (CanUndo())
            current--;
    }

    public void Redo()
    {
        if (CanRedo())
            current++;
    }

    public bool CanUndo()
    {
        return current > 0;
    }

    public bool CanRedo()
    {
        return current < items.Count - 1;
    }

    public void Clear()
    {
        items.Clear();
        labels.Clear();
        current = -1;
    }

    public void Add(string label)
    {
        labels.Add(label);
    }

    public void Add(ActivityMode mode)
    {
        labels.Add(mode.ToString());
    }

    public override string ToString()
    {
        StringBuilder text = new StringBuilder();
        foreach (string label in labels)
            text.AppendLine(label);
        return text.ToString();
    }
}
