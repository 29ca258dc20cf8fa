using System;

internal sealed class ProfileWrapper : System.ICloneable
{
	private CalendarItem data;

	public ProfileWrapper(CalendarItem item)
	{
		this.data = item;
	}

	public CalendarItem GetData()
	{
		return this.data;
	}

	public object Clone()
	{
		// The copy gets its own clone of the calendar item rather than the same reference.
		return new ProfileWrapper(this.data)
		{
			data = (CalendarItem)this.data.Clone()
		};
	}
}
