/*
 * Builds a schedule grid of five stacked blocks, each made of a label cell, one cell per day of
 * the month and a trailing cell, all in one cell row with rising column numbers. RefreshDayCells
 * and FillEntryCells write an entry's start time, end time and code into the first three blocks,
 * at an offset given by entry.Priority. Change handlers live in one delegate field: they are added
 * and removed without locks and invoked by RaiseChanged.
 */
using System;
using System.Drawing;

class ScheduleGrid : ScheduleControl { protected string[] headerLabels = new string[] {
      StringResources.esp(563594028),
      StringResources.esp(563594013),
      StringResources.esp(563417332),
      StringResources.esp(563525338),
      StringResources.esp(563420199)
  };

  private ChangeHandler2 changeHandler;

	public ScheduleGrid(String name, CalendarData data, Calendar calendar, String[] labels) : base(name, data, calendar, labels) { }

  public ScheduleGrid(ScheduleBuilder2 source) : base(source) { }

	public ScheduleGrid(ScheduleControl source) : base(source) { }

	// Methods
	public override object Clone()
	{
		return new ScheduleGrid(this);
	}

  /// <summary>
  /// The loop reads the field and builds the combined delegate. CompareExchange stores it only if
  /// the field still holds the value that was read, so a concurrent change makes the loop retry
  /// with the newer value. The object casts compare references rather than using the delegate
  /// equality operator.
  /// </summary>
  public override void AddChangeHandler(ChangeHandler2 handler)
  {
    ChangeHandler2 old = changeHandler;
    ChangeHandler2 combined;
    do
    {
      combined = old;
      ChangeHandler2 delegate2 = (ChangeHandler2)Delegate.Combine(combined, handler);
      old = System.Threading.Interlocked.CompareExchange<ChangeHandler2>(ref changeHandler, delegate2, combined);
    }
    while ((object)old != (object)combined);
  }

	/// <summary>
	/// Uses the same retry loop as AddChangeHandler, built on Delegate.Remove. Removing the only
	/// handler leaves the field null.
	/// </summary>
	public override void RemoveChangeHandler(ChangeHandler2 handler)
	{
    ChangeHandler2 old = changeHandler;
    ChangeHandler2 combined;
    do
    {
      combined = old;
      ChangeHandler2 delegate2 = (ChangeHandler2)Delegate.Remove(combined, handler);
      old = System.Threading.Interlocked.CompareExchange<ChangeHandler2>(ref changeHandler, delegate2, combined);
    }
    while ((object)old != (object)combined);
  }

  //rysowanie godzin
  protected override void RefreshDayCells(int row, ScheduleEntry2 entry)
  {
    // These kinds, and WYLOT with zero weight, show only their code in the third block, with no
    // times.
    if (entry.Detail.GetKind() == AbsenceKind.WOLNE_ZA_SOBOTE || entry.Detail.GetKind() == AbsenceKind.WOLNE_ZA_NIEDZIELE || (entry.Detail.GetKind() == AbsenceKind.WYLOT && entry.Weight == 0))
    {
      // Each header block spans GetDaysInMonth() + 2 columns (label, GetDaysInMonth() hour cells, trailing cell) after
      // an offset of 3, and Priority counts from 1. Block 0 is start, 1 is end and 2 is code. With
      // GetDaysInMonth() = 7 and Priority 1: start 3, end 12, code 21.
      int clm = 3 + (2 * (schedule.GetDaysInMonth() + 2)) + entry.Priority - 1;
      cells.GetCell(row, clm).SetText(entry.Detail.GetCode());
    }
    else
    {
      // i picks the block: 0 start time, 1 end time, 2 code. With 30 days and Priority 5 the
      // columns are 7, 39 and 71.
      for (int i = 0; i < 3; i++)
      {
        int lrs = 3 + i * (schedule.GetDaysInMonth() + 2) + entry.Priority - 1;
        if (i == 0)
          cells.GetCell(row, lrs).SetText(new DateTime(entry.Start.Ticks).ToShortTimeString());
        else if (i == 1)
          cells.GetCell(row, lrs).SetText(new DateTime(entry.End().Ticks).ToShortTimeString());
        else
          cells.GetCell(row, lrs).SetText(entry.Detail.GetCode());
      }
    }
    // Every refresh ends by calling WritePlannedTimes and then Invalidate to request a repaint.
    WritePlannedTimes();
    Invalidate();
  }

  /// <summary>
  /// Rysowanie sta³ych elementów 
  /// </summary>
	protected override void BuildHeaderRows(byte row, ref int column)
	{
    // startX restores the left edge for each block, while cellTop moves down one cell height plus
    // 1 per block.
    int startX = cellLeft;

    for (int i = 0; i < 5; i++)
    {
			//Opis kolumny
      GridCell cell = CreateCell(headerLabels[i], fonts[2], dayCellSize, new Point(cellLeft, cellTop), false, labelBrush);
      cells.SetCell(row, column++, cell);
      //Posuniêcie w prawo
      cellLeft += cell.GetWidth() + 2;

      //Rysowanie godzin natywnie
      for (int j = 1; j <= schedule.GetDaysInMonth(); j++)
			{
        // Blocks 0 and 1 seed their day cells with a TimeSpan of -1000 ticks. Block 2 starts empty
        // with the same true flag, and blocks 3 and 4 pass false. Each cell receives row, day j
        // and block number i+1.
        if (i < 2)
        {
          cell = CreateCell(new TimeSpan(-1000), fonts[3], dayCellSize, new Point(cellLeft, cellTop), true, null, 0, (int)row, j, i + 1);
        }
        else if (i == 2)
        {
          cell = CreateCell(null, fonts[3], dayCellSize, new Point(cellLeft, cellTop), true, null, 0, (int)row, j, i + 1);
        }
        else
        {
          cell = CreateCell(null, fonts[3], dayCellSize, new Point(cellLeft, cellTop), false, null, 0, (int)row, j, i + 1);
        }

        cells.SetCell(row, column++, cell);

        // Spacing is 2 pixels after the label, 1 between day cells and 1 more before the trailing
        // cell.
        cellLeft += cell.GetWidth() + 1;
			}
      //Odstêp pomiêdzy komórkami z danych
      cellLeft += 1;

      // The trailing cells of blocks 3 and 4 keep an empty string.
      string czyWolne = String.Empty;
      if (i == 0)
      {
        czyWolne = StringResources.esp(563559626);
      }
			else if (i == 1)
      {
        czyWolne = StringResources.esp(563420202);
      }
      else if (i == 2)
      {
        czyWolne = StringResources.esp(563420615);
      }

      ///Uzupe³niona kolumna bez warto¶ci
      cell = CreateCell(null, fonts[4], dayCellSize, new Point(cellLeft, cellTop), false, null, 0, czyWolne);
      cell.SetBackground(trailingBrush);
      cells.SetCell(row, column++, cell);

      cellLeft = startX;
      cellTop += cell.GetHeight() + 1;
    }
	}

  //Nadpisuje dane u¿ytkownika, do widoku gridu
  protected override void FillEntryCells(int row, byte slot)
  {
    // If no entry exists for this row and slot, nothing is written.
    ScheduleEntry2 entry = FindEntry(row, slot);
    if (entry != null)
    {
      int clm;
      int snm = schedule.GetDaysInMonth();
      if (entry.Detail.GetKind() == AbsenceKind.WYLOT && entry.Weight == 0 || (entry.Detail.GetKind() == AbsenceKind.WOLNE_ZA_SOBOTE || entry.Detail.GetKind() == AbsenceKind.WOLNE_ZA_NIEDZIELE))
      {
        clm = 3 + (2 * (snm + 2)) + entry.Priority - 1;
        cells.GetCell(row, clm).SetText(entry.Detail.GetCode());
      }
      else
      {
        // With zero weight the start time is skipped. The end time also requires HasDuration, but
        // the code is always written.
        if (entry.Weight != 0)
        {
          clm = 3 + entry.Priority - 1;
          cells.GetCell(row, clm).SetText(new DateTime(entry.Start.Ticks).ToShortTimeString());
        }
        if (entry.Weight != 0 && entry.HasDuration())
        {
          clm = 3 + (snm + 2) + entry.Priority - 1;
          cells.GetCell(row, clm).SetText(new DateTime(entry.End().Ticks).ToShortTimeString());
        }
        clm = 3 + (2 * (snm + 2)) + entry.Priority - 1;
        cells.GetCell(row, clm).SetText(entry.Detail.GetCode());
      }
    }
  }

	protected override void RaiseChanged(object sender, ChangeArgs args)
	{
    // With no handler registered the field is null, so the call is skipped.
    if (changeHandler != null)
    {
      changeHandler(sender, args);
    }
  }
}
