/*
 * Wraps a ScheduleControl for undo snapshots; Clone returns a new wrapper around the result of
 * ScheduleControl.Clone.
 */
using System;

internal sealed class ProfileWrapper : System.ICloneable
{
	private ScheduleControl data;

	public ProfileWrapper(ScheduleControl item)
	{
		this.data = item;
	}

	public ScheduleControl GetData()
	{
		return this.data;
	}

	public object Clone()
	{
		return new ProfileWrapper(this.data)
		{
			data = (ScheduleControl)this.data.Clone()
		};
	}
}
