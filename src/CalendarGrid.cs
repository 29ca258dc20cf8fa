/*
 * Lays out a schedule grid for one key and writes an entry's values into it. BuildHeaderRows
 * creates five labelled rows, each holding one cell per day of the month plus a trailing cell, and
 * stores them under consecutive indices. RefreshDayCells and FillEntryCells then reach an entry's
 * cells by computing indices from the row, the month length and the entry's 1-based Priority.
 * Change handlers are kept in a single delegate field that is updated without locks and invoked by
 * RaiseChanged.
 */
using System;
using System.Drawing;

internal sealed class CalendarGrid : ScheduleControl
{
	private ChangeHandler2 changed;

	/// <summary>
	/// Header text for the five rows, indexed by row number in BuildHeaderRows.
	/// </summary>
	protected string[] Labels = new string[5]
	{
		StringResources.esp(563527504),
		StringResources.esp(563420199),
		StringResources.esp(563417332),
		StringResources.esp(563525338),
		StringResources.esp(563420199)
	};

	public CalendarGrid(string cnv, CalendarData sa, Calendar nnn, string[] kkk)
		: base(cnv, sa, nnn, kkk)
	{
	}

	public CalendarGrid(ScheduleBuilder2 builder)
		: base(builder)
	{
	}

	public CalendarGrid(ScheduleControl control)
		: base(control)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void AddChangeHandler(ChangeHandler2 value)
	{
		// Lock-free add: the combined delegate is published only if the field still holds the
		// value read; if another thread changed it in between, the loop retries with the newer
		// value.
		ChangeHandler2 current = changed;
		ChangeHandler2 original;
		do
		{
			original = current;
			ChangeHandler2 combined = (ChangeHandler2)System.Delegate.Combine((System.Delegate)original, (System.Delegate)(object)value);
			current = System.Threading.Interlocked.CompareExchange(ref changed, combined, original);
		}
		while ((object)current != original);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void RemoveChangeHandler(ChangeHandler2 value)
	{
		// Same compare-and-retry loop as AddChangeHandler, using Delegate.Remove instead of
		// Combine.
		ChangeHandler2 current = changed;
		ChangeHandler2 original;
		do
		{
			original = current;
			ChangeHandler2 combined = (ChangeHandler2)System.Delegate.Remove((System.Delegate)original, (System.Delegate)(object)value);
			current = System.Threading.Interlocked.CompareExchange(ref changed, combined, original);
		}
		while ((object)current != original);
	}

	public override object Clone()
	{
		// Copies through the ScheduleControl constructor, so the clone starts with no change
		// handlers of its own.
		return new CalendarGrid((ScheduleControl)this);
	}

	protected override void RefreshDayCells(int screenIndex, ScheduleEntry2 kom)
	{
		// Days off in lieu and zero-weight WYLOT entries show only their code.
		if (kom.Detail.GetKind() == AbsenceKind.WOLNE_ZA_SOBOTE || kom.Detail.GetKind() == AbsenceKind.WOLNE_ZA_NIEDZIELE || (kom.Detail.GetKind() == AbsenceKind.WYLOT && kom.Weight == 0))
		{
			// Only the description row is filled here. With rows spaced GetDaysInMonth() + 2 cells apart and
			// GetDaysInMonth() = 4, Priority 1 lands at 3 + 2 * 6 + 0 = 15.
			int idx = 3 + 2 * (schedule.GetDaysInMonth() + 2) + kom.Priority - 1;
			cells.GetCell(screenIndex, idx).SetText(kom.Detail.GetCode());
		}
		else
		{
			for (int i = 0; i < 3; i++)
			{
				// Row i sits i * (GetDaysInMonth() + 2) cells on: one label, GetDaysInMonth() slot cells and one
				// trailing cell per row, as BuildHeaderRows lays them out. Priority is 1-based.
				int idx = 3 + i * (schedule.GetDaysInMonth() + 2) + kom.Priority - 1;
				switch (i)
				{
				case 0:
					cells.GetCell(screenIndex, idx).SetText(kom.Weight.ToString());
					break;
				case 1:
					// The duration's ticks become a DateTime counted from tick zero, so only the
					// time of day is shown: 90 minutes prints as 1:30 in the short time format,
					// and a duration of a day or more shows only the part past whole days.
					cells.GetCell(screenIndex, idx).SetText(new DateTime(kom.Duration.Ticks).ToShortTimeString());
					break;
				default:
					cells.GetCell(screenIndex, idx).SetText(kom.Detail.GetCode());
					break;
				}
			}
		}
		// Runs after every cell is written so the repaint shows the new values.
		WritePlannedTimes();
		Invalidate();
	}

	protected override void BuildHeaderRows(byte key, ref int wid)
	{
		// Each row returns to this left edge while cellTop moves down by one cell height plus 1.
		int startX = cellLeft;
		for (int i = 0; i < 5; i++)
		{
			GridCell cell = CreateCell(Labels[i], fonts[2], dayCellSize, new Point(cellLeft, cellTop), false, labelBrush, 0, string.Empty);
			cells.SetCell(key, wid++, cell);
			// The label is followed by a 2-pixel gap and each day cell by a 1-pixel gap;
			// cellLeft++ adds one more before the trailing cell.
			cellLeft += cell.GetWidth() + 2;
			for (int j = 1; j <= schedule.GetDaysInMonth(); j++)
			{
				switch (i)
				{
				case 0:
					// Day cells in rows 0 to 2 get true for this flag and rows 3 and 4 get false;
					// row 1 alone starts with a TimeSpan value instead of null.
					cell = CreateCell(null, fonts[3], dayCellSize, new Point(cellLeft, cellTop), true, null, 0, key, j, i + 1, string.Empty);
					break;
				case 1:
					cell = CreateCell(new TimeSpan(-1000L), fonts[3], dayCellSize, new Point(cellLeft, cellTop), true, null, 0, key, j, i + 1, string.Empty);
					break;
				case 2:
					cell = CreateCell(null, fonts[3], dayCellSize, new Point(cellLeft, cellTop), true, null, 0, key, j, i + 1, string.Empty);
					break;
				default:
					cell = CreateCell(null, fonts[3], dayCellSize, new Point(cellLeft, cellTop), false, null, 0, key, j, i + 1, string.Empty);
					break;
				}
				cells.SetCell(key, wid++, cell);
				cellLeft += cell.GetWidth() + 1;
			}
			cellLeft++;
			string value = string.Empty;
			// Only rows 0 to 2 get trailing text; rows 3 and 4 keep an empty string.
			switch (i)
			{
			case 0:
				value = StringResources.esp(563559626);
				break;
			case 1:
				value = StringResources.esp(563420202);
				break;
			case 2:
				value = StringResources.esp(563420615);
				break;
			}
			cell = CreateCell(null, fonts[4], dayCellSize, new Point(cellLeft, cellTop), false, null, 0, value);
			cell.SetBackground(trailingBrush);
			cells.SetCell(key, wid++, cell);
			cellLeft = startX;
			cellTop += cell.GetHeight() + 1;
		}
	}

	protected override void FillEntryCells(int rowIndex, byte koll)
	{
		// With no entry for this row and key, no cell is written.
		ScheduleEntry2 kom = FindEntry(rowIndex, koll);
		int idx;
		int count = schedule.GetDaysInMonth();
		if (kom != null)
		{
			if ((kom.Detail.GetKind() == AbsenceKind.WYLOT && kom.Weight == 0) || kom.Detail.GetKind() == AbsenceKind.WOLNE_ZA_SOBOTE || kom.Detail.GetKind() == AbsenceKind.WOLNE_ZA_NIEDZIELE)
			{
				idx = 3 + 2 * (count + 2) + kom.Priority - 1;
				cells.GetCell(rowIndex, idx).SetText(kom.Detail.GetCode());
			}
			else
			{
				// Unlike RefreshDayCells, a zero weight leaves the value cell untouched, and the
				// duration is written only when there is also a weight.
				if (kom.Weight != 0)
				{
					idx = 3 + kom.Priority - 1;
					cells.GetCell(rowIndex, idx).SetText(kom.Weight.ToString());
				}
				if (kom.Weight != 0 && kom.HasDuration())
				{
					idx = 3 + (count + 2) + kom.Priority - 1;
					cells.GetCell(rowIndex, idx).SetText(new DateTime(kom.Duration.Ticks).ToShortTimeString());
				}
				idx = 3 + 2 * (count + 2) + kom.Priority - 1;
				cells.GetCell(rowIndex, idx).SetText(kom.Detail.GetCode());
			}
		}
	}

	protected override void RaiseChanged(object sender, ChangeArgs e)
	{
		// The handler is invoked with the caller's sender and arguments; with no handlers
		// registered nothing happens.
		if (changed != null)
		{
			changed(sender, e);
		}
	}
}
