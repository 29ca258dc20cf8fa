/// <summary>
/// Acts as a thin facade over an UndoStack of profile states. Push wraps a ProfileWrapper in a
/// StateSnapshot, Pop unwraps one, and the other calls forward to the stack unchanged.
/// </summary>
internal sealed class HistoryController
{
	private UndoStack undoStack = new UndoStack();

	public HistoryController()
	{
	}

	public void Push(ProfileWrapper wrapper)
	{
		this.undoStack.Push(new StateSnapshot(wrapper));
	}

	public ProfileWrapper Pop()
	{
		StateItem item = this.undoStack.Pop();
		// The cast throws if the popped item's Value is not a ProfileWrapper.
		ProfileWrapper result = (ProfileWrapper)item.Value;
		return result;
	}

	public void Undo()
	{
		this.undoStack.Undo();
	}

	public void Redo()
	{
		this.undoStack.Redo();
	}

	public bool CanUndo()
	{
		return this.undoStack.CanUndo();
	}

	public bool CanRedo()
	{
		return this.undoStack.CanRedo();
	}

	public override string ToString()
	{
		return this.undoStack.ToString();
	}

	public void Clear()
	{
		this.undoStack.Clear();
	}

	public void AddLabel(string label)
	{
		this.undoStack.Add(label);
	}

	public void AddMode(ActivityMode mode)
	{
		this.undoStack.Add(mode);
	}
}
