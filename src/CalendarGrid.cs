using System;
using System.Drawing;

internal sealed class CalendarGrid : ScheduleControl
{
	private ChangeHandler2 changed;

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
		// Retries until no other thread has swapped the delegate between the read and the
		// exchange, so no concurrent subscription is lost.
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
		// The cast picks the constructor that copies from a control.
		return new CalendarGrid((ScheduleControl)this);
	}

	protected override void RefreshDayCells(int screenIndex, ScheduleEntry2 kom)
	{
		if (kom.Detail.GetKind() == AbsenceKind.WOLNE_ZA_SOBOTE || kom.Detail.GetKind() == AbsenceKind.WOLNE_ZA_NIEDZIELE || (kom.Detail.GetKind() == AbsenceKind.WYLOT && kom.Weight == 0))
		{
			// Only the description row is filled here. With rows spaced GetDaysInMonth() + 2 cells apart and
			// GetDaysInMonth() = 4, Priority 1 lands at 3 + 2 * 6 + 0 = 15.
			int idx = 3 + 2 * (schedule.GetDaysInMonth() + 2) + kom.Priority - 1;
			fnu.eqg(screenIndex, idx).__n70ec9fc0527d8cd32aa5189b(kom.Detail.GetCode());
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
					fnu.eqg(screenIndex, idx).__n70ec9fc0527d8cd32aa5189b(kom.Weight.ToString());
					break;
				case 1:
					// Ticks become a time of day, so a duration of 24 hours or more wraps and a
					// negative one throws.
					fnu.eqg(screenIndex, idx).__n70ec9fc0527d8cd32aa5189b(new DateTime(kom.Duration.Ticks).ToShortTimeString());
					break;
				default:
					fnu.eqg(screenIndex, idx).__n70ec9fc0527d8cd32aa5189b(kom.Detail.GetCode());
					break;
				}
			}
		}
		__n9136da7627fed2fbfff03820();
		Invalidate();
	}

	protected override void BuildHeaderRows(byte key, ref int wid)
	{
		int startX = fnl;
		// Five rows, one per entry in Labels; both must change together.
		for (int i = 0; i < 5; i++)
		{
			GridCell cell = foi(Labels[i], fnn[2], fnr, new Point(fnl, fnm), false, fnx, 0, string.Empty);
			fnu.eqg(key, wid++, cell);
			fnl += cell.kal() + 2;
			for (int j = 1; j <= schedule.GetDaysInMonth(); j++)
			{
				switch (i)
				{
				case 0:
					cell = foi(null, fnn[3], fnr, new Point(fnl, fnm), true, null, 0, key, j, i + 1, string.Empty);
					break;
				case 1:
					cell = foi(new TimeSpan(-1000L), fnn[3], fnr, new Point(fnl, fnm), true, null, 0, key, j, i + 1, string.Empty);
					break;
				case 2:
					cell = foi(null, fnn[3], fnr, new Point(fnl, fnm), true, null, 0, key, j, i + 1, string.Empty);
					break;
				default:
					cell = foi(null, fnn[3], fnr, new Point(fnl, fnm), false, null, 0, key, j, i + 1, string.Empty);
					break;
				}
				fnu.eqg(key, wid++, cell);
				fnl += cell.kal() + 1;
			}
			fnl++;
			string value = string.Empty;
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
			cell = foi(null, fnn[4], fnr, new Point(fnl, fnm), false, null, 0, value);
			cell.eop(fng);
			fnu.eqg(key, wid++, cell);
			// Each row starts again at the left edge, one pixel below the previous row.
			fnl = startX;
			fnm += cell.enk() + 1;
		}
	}

	protected override void FillEntryCells(int rowIndex, byte koll)
	{
		ScheduleEntry2 kom = fqd(rowIndex, koll);
		int idx;
		int count = schedule.GetDaysInMonth();
		if (kom != null)
		{
			if ((kom.Detail.GetKind() == AbsenceKind.WYLOT && kom.Weight == 0) || kom.Detail.GetKind() == AbsenceKind.WOLNE_ZA_SOBOTE || kom.Detail.GetKind() == AbsenceKind.WOLNE_ZA_NIEDZIELE)
			{
				idx = 3 + 2 * (count + 2) + kom.Priority - 1;
				fnu.eqg(rowIndex, idx).__n70ec9fc0527d8cd32aa5189b(kom.Detail.GetCode());
			}
			else
			{
				// Unlike RefreshDayCells, a zero weight leaves the value cell untouched, and the
				// duration is written only when there is also a weight.
				if (kom.Weight != 0)
				{
					idx = 3 + kom.Priority - 1;
					fnu.eqg(rowIndex, idx).__n70ec9fc0527d8cd32aa5189b(kom.Weight.ToString());
				}
				if (kom.Weight != 0 && kom.HasDuration())
				{
					idx = 3 + (count + 2) + kom.Priority - 1;
					fnu.eqg(rowIndex, idx).__n70ec9fc0527d8cd32aa5189b(new DateTime(kom.Duration.Ticks).ToShortTimeString());
				}
				idx = 3 + 2 * (count + 2) + kom.Priority - 1;
				fnu.eqg(rowIndex, idx).__n70ec9fc0527d8cd32aa5189b(kom.Detail.GetCode());
			}
		}
	}

	protected override void RaiseChanged(object sender, ChangeArgs e)
	{
		if (changed != null)
		{
			changed(sender, e);
		}
	}
}
