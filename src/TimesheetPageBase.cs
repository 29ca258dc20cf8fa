/// <summary>
/// Base class for PDF timesheet reports that builds shared fonts, pens, string formats and a
/// five-entry column-width table, and draws labelled row grids and time entries on a PdfSharp
/// XGraphics. Index 3 of ColumnWidths serves as the height of one row and as the step by which
/// every drawing method moves down a cell. The entry methods take a cell XRect, which is a struct,
/// so their Offset calls move only their own copy and never the caller's rectangle. What the labels
/// and the entry rows show depends on the ActivityMode that SettingsStore returns at draw time.
/// </summary>
internal abstract class TimesheetPageBase : PdfReportBase
{
	protected int TopMarginMm;

	protected PdfSharp.Drawing.XFont TitleFont;

	protected PdfSharp.Drawing.XFont HeaderBoldFont;

	protected PdfSharp.Drawing.XFont BodyFont;

	protected PdfSharp.Drawing.XFont SmallFont;

	protected PdfSharp.Drawing.XFont TinyFont;

	protected PdfSharp.Drawing.XFont LabelBoldFont;

	protected PdfSharp.Drawing.XFont LabelFont;

	/// <summary>
	/// 150 points is about 52.9 mm, and the cast truncates it to 52.
	/// </summary>
	protected int SideColumnMm = (int)PdfSharp.Drawing.XUnit.FromPoint(150.0).Millimeter;

	/// <summary>
	/// Taken once, when the object is built, and not at drawing time.
	/// </summary>
	protected System.DateTime GeneratedAt = System.DateTime.Now;

	protected double[] ColumnWidths = new double[5];

	protected PdfSharp.Drawing.XPen HeavyPen = new PdfSharp.Drawing.XPen(PdfSharp.Drawing.XColors.Black, 2.0);

	protected PdfSharp.Drawing.XPen MediumPen = new PdfSharp.Drawing.XPen(PdfSharp.Drawing.XColors.Black, 1.3);

	protected PdfSharp.Drawing.XPen ThinPen = new PdfSharp.Drawing.XPen(PdfSharp.Drawing.XColors.Black, 0.5);

	protected PdfSharp.Drawing.XPen ThinRedPen = new PdfSharp.Drawing.XPen(PdfSharp.Drawing.XColors.Red, 0.5);

	/// <summary>
	/// Shared by all seven fonts, so every font uses Unicode encoding.
	/// </summary>
	private PdfSharp.Drawing.XPdfFontOptions fontOptions = new PdfSharp.Drawing.XPdfFontOptions(PdfSharp.Pdf.PdfFontEncoding.Unicode, PdfSharp.Pdf.PdfFontEmbedding.Default);

	protected PdfSharp.Drawing.XStringFormat CenterFormat = new PdfSharp.Drawing.XStringFormat();

	protected PdfSharp.Drawing.XStringFormat LeftFormat = new PdfSharp.Drawing.XStringFormat();

	protected PdfSharp.Drawing.XStringFormat RightFormat = new PdfSharp.Drawing.XStringFormat();

	public TimesheetPageBase()
	{
		// The base constructor has already run, so the page size it set is read here. A4 gives 150
		// points, truncated to 52 mm. A3 and every other size give 100 points, truncated to 35 mm.
		if (this.pageSize == PdfSharp.PageSize.A4)
		{
			this.TopMarginMm = (int)PdfSharp.Drawing.XUnit.FromPoint(150.0).Millimeter;
		}
		else if (this.pageSize == PdfSharp.PageSize.A3)
		{
			this.TopMarginMm = (int)PdfSharp.Drawing.XUnit.FromPoint(100.0).Millimeter;
		}
		else
		{
			this.TopMarginMm = (int)PdfSharp.Drawing.XUnit.FromPoint(100.0).Millimeter;
		}
		// Index 3 (15.6) is the row height used by all the drawing methods below. Index 2 (72) is
		// the width of the row labels.
		this.ColumnWidths[0] = 23.0;
		this.ColumnWidths[1] = 110.0;
		this.ColumnWidths[2] = 72.0;
		this.ColumnWidths[3] = 15.6;
		this.ColumnWidths[4] = 70.0;
		// All seven fonts use the same resource-looked-up family and vary only in size and style.
		this.TitleFont = new PdfSharp.Drawing.XFont(StringResources.Get(563558342), 10.0, PdfSharp.Drawing.XFontStyleEx.Bold | PdfSharp.Drawing.XFontStyleEx.Underline, this.fontOptions);
		this.HeaderBoldFont = new PdfSharp.Drawing.XFont(StringResources.Get(563558342), 10.0, PdfSharp.Drawing.XFontStyleEx.Bold, this.fontOptions);
		this.BodyFont = new PdfSharp.Drawing.XFont(StringResources.Get(563558342), 10.0, PdfSharp.Drawing.XFontStyleEx.Regular, this.fontOptions);
		this.SmallFont = new PdfSharp.Drawing.XFont(StringResources.Get(563558342), 8.0, PdfSharp.Drawing.XFontStyleEx.Regular, this.fontOptions);
		this.TinyFont = new PdfSharp.Drawing.XFont(StringResources.Get(563558342), 6.0, PdfSharp.Drawing.XFontStyleEx.Regular, this.fontOptions);
		this.LabelBoldFont = new PdfSharp.Drawing.XFont(StringResources.Get(563558342), 7.0, PdfSharp.Drawing.XFontStyleEx.Bold, this.fontOptions);
		this.LabelFont = new PdfSharp.Drawing.XFont(StringResources.Get(563558342), 7.0, PdfSharp.Drawing.XFontStyleEx.Regular, this.fontOptions);
		// Each of the three formats centres text vertically in its rectangle and differs only in
		// horizontal alignment.
		this.CenterFormat.Alignment = PdfSharp.Drawing.XStringAlignment.Center;
		this.CenterFormat.LineAlignment = PdfSharp.Drawing.XLineAlignment.Center;
		this.LeftFormat.Alignment = PdfSharp.Drawing.XStringAlignment.Near;
		this.LeftFormat.LineAlignment = PdfSharp.Drawing.XLineAlignment.Center;
		this.RightFormat.Alignment = PdfSharp.Drawing.XStringAlignment.Far;
		this.RightFormat.LineAlignment = PdfSharp.Drawing.XLineAlignment.Center;
	}

	protected override void ApplySecurity()
	{
		PdfSharp.Pdf.Security.PdfSecuritySettings securitySettings = this.document.SecuritySettings;
		// PdfSharp's V2 handler with 128-bit keys, applied before the owner password and
		// permission flags on the same document.
		this.document.SecurityHandler.SetEncryptionToV2With128Bits();
		securitySettings.OwnerPassword = StringResources.Get(563556410);
		securitySettings.PermitAnnotations = false;
		securitySettings.PermitAssembleDocument = false;
		securitySettings.PermitExtractContent = false;
		securitySettings.PermitFormsFill = false;
		securitySettings.PermitModifyDocument = false;
		// Printing is the only permission left on, at full quality. Editing, annotating, form
		// filling, assembling and content extraction are all switched off.
		securitySettings.PermitPrint = true;
		securitySettings.PermitFullQualityPrint = true;
	}

	/// <summary>
	/// Block b covers rows b*5+1 to b*5+5 below the header. The loop draws four labels, each with a
	/// thin rule beneath it running from labelX to the area's right edge. A fifth label then goes
	/// under the last rule, with no rule of its own.
	/// </summary>
	protected void DrawGridRows(PdfSharp.Drawing.XGraphics graphics, PdfSharp.Drawing.XRect area, int headerHeight, double labelX, int blockIndex)
	{
		double lineY = 0.0;
		string text = null;
		for (int i = 0; i < 4; i++)
		{
			// With blockIndex 1, a header of 20 and rows of 15.6: i=0 gives row 6, so lineY =
			// Top+20+93.6, and the label sits in the 15.6-high band just above that line.
			int row = blockIndex * 5 + i + 1;
			lineY = area.Top + (double)headerHeight + (double)row * this.ColumnWidths[3];
			switch (i)
			{
			case 0:
				// The first two labels depend on the mode. The last two are the same in every
				// mode.
				if (SettingsStore.GetMode() == ActivityMode.POL)
				{
					text = StringResources.Get(563545964);
				}
				else if (SettingsStore.GetMode() == ActivityMode.MAZ)
				{
					text = StringResources.Get(563545936);
				}
				break;
			case 1:
				if (SettingsStore.GetMode() == ActivityMode.POL)
				{
					text = StringResources.Get(563545920);
				}
				else if (SettingsStore.GetMode() == ActivityMode.MAZ)
				{
					text = StringResources.Get(563545906);
				}
				break;
			case 2:
				text = StringResources.Get(563545890);
				break;
			case 3:
				text = StringResources.Get(563545876);
				break;
			}
			PdfSharp.Drawing.XRect layoutRectangle = new PdfSharp.Drawing.XRect(new PdfSharp.Drawing.XPoint(labelX, lineY - this.ColumnWidths[3]), new PdfSharp.Drawing.XSize(this.ColumnWidths[2], this.ColumnWidths[3]));
			graphics.DrawString(text, this.BodyFont, PdfSharp.Drawing.XBrushes.Black, layoutRectangle, this.LeftFormat);
			graphics.DrawLine(this.ThinPen, new PdfSharp.Drawing.XPoint(labelX, lineY), new PdfSharp.Drawing.XPoint(area.Right, lineY));
		}
		// lineY still holds the fourth rule's position, so this label fills the fifth row of the
		// block.
		text = StringResources.Get(563545920);
		PdfSharp.Drawing.XRect layoutRectangle2 = new PdfSharp.Drawing.XRect(new PdfSharp.Drawing.XPoint(labelX, lineY), new PdfSharp.Drawing.XSize(this.ColumnWidths[2], this.ColumnWidths[3]));
		graphics.DrawString(text, this.BodyFont, PdfSharp.Drawing.XBrushes.Black, layoutRectangle2, this.LeftFormat);
	}

	/// <summary>
	/// Lays out rows exactly as DrawGridRows does, but the five labels are fixed and do not depend
	/// on the mode.
	/// </summary>
	protected void DrawSummaryRows(PdfSharp.Drawing.XGraphics graphics, PdfSharp.Drawing.XRect area, int headerHeight, double labelX, int blockIndex)
	{
		double lineY = 0.0;
		string text = null;
		for (int i = 0; i < 4; i++)
		{
			int row = blockIndex * 5 + i + 1;
			lineY = area.Top + (double)headerHeight + (double)row * this.ColumnWidths[3];
			switch (i)
			{
			case 0:
				text = StringResources.Get(563545936);
				break;
			case 1:
				text = StringResources.Get(563545906);
				break;
			case 2:
				text = StringResources.Get(563545890);
				break;
			case 3:
				text = StringResources.Get(563545859);
				break;
			}
			PdfSharp.Drawing.XRect layoutRectangle = new PdfSharp.Drawing.XRect(new PdfSharp.Drawing.XPoint(labelX, lineY - this.ColumnWidths[3]), new PdfSharp.Drawing.XSize(this.ColumnWidths[2], this.ColumnWidths[3]));
			graphics.DrawString(text, this.BodyFont, PdfSharp.Drawing.XBrushes.Black, layoutRectangle, this.LeftFormat);
			graphics.DrawLine(this.ThinPen, new PdfSharp.Drawing.XPoint(labelX, lineY), new PdfSharp.Drawing.XPoint(area.Right, lineY));
		}
		// Drawn just below the fourth rule, in the block's fifth row.
		text = StringResources.Get(563544319);
		PdfSharp.Drawing.XRect layoutRectangle2 = new PdfSharp.Drawing.XRect(new PdfSharp.Drawing.XPoint(labelX, lineY), new PdfSharp.Drawing.XSize(this.ColumnWidths[2], this.ColumnWidths[3]));
		graphics.DrawString(text, this.BodyFont, PdfSharp.Drawing.XBrushes.Black, layoutRectangle2, this.LeftFormat);
	}

	/// <summary>
	/// Only the Hours (0 to 23) and Minutes parts of the TimeSpan are drawn, so any whole days are
	/// dropped. When minutes are non-zero, the cell is split into a top band for minutes and a
	/// lower band for hours.
	/// </summary>
	protected void DrawDuration(PdfSharp.Drawing.XGraphics graphics, System.TimeSpan time, PdfSharp.Drawing.XRect cell)
	{
		// For a 15.6-high cell: minutesHeight = (int)(15.6/2.3) = 6, and hoursHeight = 15 - 6 + 2
		// = 11. The two bands overlap slightly.
		int minutesHeight = (int)((double)cell.Height / 2.3);
		int hoursHeight = (int)cell.Height - minutesHeight + 2;
		int hours = time.Hours;
		int minutes = time.Minutes;
		if (minutes != 0)
		{
			// Minutes go top-right in the bold 7-point font, and hours go bottom-left in the
			// 10-point font, like a superscript.
			PdfSharp.Drawing.XRect layoutRectangle = new PdfSharp.Drawing.XRect(cell.X, cell.Y, cell.Width - 1.0, (double)minutesHeight);
			PdfSharp.Drawing.XRect layoutRectangle2 = new PdfSharp.Drawing.XRect(cell.X + 1.0, cell.Y + (double)minutesHeight, cell.Width - 1.0, (double)hoursHeight);
			PdfSharp.Drawing.XStringFormat xStringFormat = new PdfSharp.Drawing.XStringFormat();
			xStringFormat.Alignment = PdfSharp.Drawing.XStringAlignment.Far;
			xStringFormat.LineAlignment = PdfSharp.Drawing.XLineAlignment.Near;
			PdfSharp.Drawing.XStringFormat xStringFormat2 = new PdfSharp.Drawing.XStringFormat();
			xStringFormat2.Alignment = PdfSharp.Drawing.XStringAlignment.Near;
			xStringFormat2.LineAlignment = PdfSharp.Drawing.XLineAlignment.Far;
			if (minutes > 9)
			{
				graphics.DrawString(minutes.ToString(), this.LabelBoldFont, PdfSharp.Drawing.XBrushes.Black, layoutRectangle, xStringFormat);
			}
			else
			{
				// Values 1 to 9 get a resource prefix so they take the same place as two-digit
				// minutes.
				graphics.DrawString(StringResources.Get(563545339) + minutes.ToString(), this.LabelBoldFont, PdfSharp.Drawing.XBrushes.Black, layoutRectangle, xStringFormat);
			}
			graphics.DrawString(hours.ToString(), this.BodyFont, PdfSharp.Drawing.XBrushes.Black, layoutRectangle2, xStringFormat2);
			return;
		}
		// Whole hours are drawn once, centred over the full cell.
		graphics.DrawString(hours.ToString(), this.BodyFont, PdfSharp.Drawing.XBrushes.Black, cell, this.CenterFormat);
	}

	/// <summary>
	/// Fills a three-row column for one entry. POL puts the weight, then the duration, then the
	/// code. MAZ puts the start time, then the end time, then the code. In any other mode, both
	/// offsets are skipped and the code lands in the second row.
	/// </summary>
	protected void DrawEntryCell(PdfSharp.Drawing.XGraphics graphics, ScheduleEntry2 entry, PdfSharp.Drawing.XRect cell)
	{
		if (SettingsStore.GetMode() == ActivityMode.POL)
		{
			// A zero weight leaves the first row blank, but the offset below still runs.
			if (entry.Weight != 0)
			{
				graphics.DrawString(entry.Weight.ToString(), this.BodyFont, PdfSharp.Drawing.XBrushes.Black, cell, this.CenterFormat);
			}
			cell.Offset(0.0, this.ColumnWidths[3]);
			// Entries of kind WYLOT never show a duration, even when it is non-zero.
			if (entry.Duration.TotalMinutes != 0.0 && entry.Detail.GetKind() != AbsenceKind.WYLOT)
			{
				this.DrawDuration(graphics, entry.Duration, cell);
			}
		}
		else if (SettingsStore.GetMode() == ActivityMode.MAZ)
		{
			if (entry.Duration.Ticks > 0L && entry.Detail.GetKind() != AbsenceKind.WYLOT)
			{
				// Start and End are turned into TimeSpans from their ticks, and DrawDuration then
				// shows only their hour and minute of the day.
				this.DrawDuration(graphics, new System.TimeSpan(entry.Start.Ticks), cell);
				cell.Offset(0.0, this.ColumnWidths[3]);
				this.DrawDuration(graphics, new System.TimeSpan(entry.End().Ticks), cell);
			}
			else
			{
				// Moves down one row even when no times are drawn, so the code below still lands
				// in the third row.
				cell.Offset(0.0, this.ColumnWidths[3]);
			}
		}
		cell.Offset(0.0, this.ColumnWidths[3]);
		graphics.DrawString(entry.Detail.GetCode(), this.LabelFont, PdfSharp.Drawing.XBrushes.Black, cell, this.CenterFormat);
	}

	/// <summary>
	/// Does the same as the MAZ branch of DrawEntryCell, whatever the current mode: start time, end
	/// time, then the code in the third row.
	/// </summary>
	protected void DrawEntryLine(PdfSharp.Drawing.XGraphics graphics, ScheduleEntry2 entry, PdfSharp.Drawing.XRect cell)
	{
		if (entry.Duration.Ticks > 0L && entry.Detail.GetKind() != AbsenceKind.WYLOT)
		{
			this.DrawDuration(graphics, new System.TimeSpan(entry.Start.Ticks), cell);
			cell.Offset(0.0, this.ColumnWidths[3]);
			this.DrawDuration(graphics, new System.TimeSpan(entry.End().Ticks), cell);
		}
		else
		{
			cell.Offset(0.0, this.ColumnWidths[3]);
		}
		cell.Offset(0.0, this.ColumnWidths[3]);
		graphics.DrawString(entry.Detail.GetCode(), this.LabelFont, PdfSharp.Drawing.XBrushes.Black, cell, this.CenterFormat);
	}

	/// <summary>
	/// Draws only the start and end rows. Since the cell is a copy, the final offset changes
	/// nothing the caller can see.
	/// </summary>
	protected void DrawEntryTimes(PdfSharp.Drawing.XGraphics graphics, ScheduleEntry2 entry, PdfSharp.Drawing.XRect cell)
	{
		if (entry.Duration.Ticks > 0L && entry.Detail.GetKind() != AbsenceKind.WYLOT)
		{
			this.DrawDuration(graphics, new System.TimeSpan(entry.Start.Ticks), cell);
			cell.Offset(0.0, this.ColumnWidths[3]);
			this.DrawDuration(graphics, new System.TimeSpan(entry.End().Ticks), cell);
			return;
		}
		cell.Offset(0.0, this.ColumnWidths[3]);
	}
}
