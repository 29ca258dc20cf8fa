/*
 * Stores a start and an end time, which can only be read back through the getters. When given only
 * a start, the range runs 24 hours, so 09:00 ends at 09:00 the next day.
 */
using System;

public struct DateRange
{
	public DateRange(DateTime start)
	{
		this.start = start;
		this.end = start.AddHours(24.0);
	}

	public DateRange(DateTime start, DateTime end)
	{
		this.start = start;
		this.end = end;
	}

	public DateTime GetStart()
	{
		return this.start;
	}

	public DateTime GetEnd()
	{
		return this.end;
	}

	private DateTime start;
	private DateTime end;
}
