/*
 * Builds an image of each page of a staff roster table, ten people per page, and prints those
 * images through the print dialog and the print preview dialog. The constructor counts the pages
 * and draws every page into a bitmap at once, and the first image becomes the on-form preview. The
 * print button sets the page range in firstPage and pageCount. BeginPrint then resets currentPage,
 * and PrintPage draws one stored image per printed page, redrawing all images first if the
 * printer's colour setting differs from the one they were drawn with.
 */
using System;
using Grafik;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Windows.Forms;

/// <summary>
/// Cửa sổ xem trước và in bảng phân công theo trang A4.
/// </summary>
sealed class PrintPreviewForm2 : Form
{
	ScheduleControl schedule;
	/// <summary>
	/// Stays null when the roster is empty, because CalculatePages then skips RenderPages;
	/// PrintButton_Click checks for that.
	/// </summary>
	Bitmap[] pageImages;
	/// <summary>
	/// Holds the total page count after CalculatePages, but PrintButton_Click overwrites it with
	/// the last page number to print, which PrintPage compares against currentPage.
	/// </summary>
	int pageCount;
	/// <summary>
	/// One-based number of the next page image PrintPage draws.
	/// </summary>
	int currentPage;
	int firstPage;
	/// <summary>
	/// Records whether the day shading used colour or grey, so PrintPage can tell when the images
	/// no longer match the printer setting.
	/// </summary>
	bool renderedInColor;

	IContainer components;
	PictureBox previewPictureBox;
	Button printButton;
	Button closeButton;
	PrintDocument printDocument;
	PrintPreviewDialog printPreviewDialog;
	PrintDialog printDialog;

	public PrintPreviewForm2(ScheduleControl schedule)
	{
		// Must come first: RenderPages reads printDocument settings and writes previewPictureBox,
		// both created here.
		InitializeComponent();
		this.schedule = schedule;
		CalculatePages();
	}

	void PrintPreviewForm2_Load(object sender, EventArgs e)
	{
		BackColor = Grafik.Properties.Settings.Default.BackColor;
		Icon = UiResources.IconResource04();
		printDialog.AllowCurrentPage = true;
	}

	void PrintPreviewDialog_Load(object sender, EventArgs e)
	{
		Control.ControlCollection controls = ((Form)sender).Controls;
		foreach (Control control in controls)
		{
			if (control is PrintPreviewControl)
			{
				control.BackColor = Grafik.Properties.Settings.Default.BackColor2;
			}
			else
			{
				control.BackColor = Grafik.Properties.Settings.Default.BackColorControl;
			}
		}
		printPreviewDialog.StartPosition = FormStartPosition.CenterScreen;
		printPreviewDialog.WindowState = FormWindowState.Maximized;
	}

	void PrintButton_Click(object sender, EventArgs e)
	{
		if (!printDialog.PrinterSettings.IsValid)
		{
			// Nothing is printed when the selected printer settings are not valid.
			MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563545114),
				StringResources.GetString(563547474), MessageBoxButtons.OK, MessageBoxIcon.Information);
			return;
		}
		if (printDialog.ShowDialog() != DialogResult.OK)
		{
			return;
		}
		switch (printDialog.PrinterSettings.PrintRange)
		{
			case PrintRange.AllPages:
				firstPage = 1;
				// For all pages, pageCount becomes the last page number, so a three-page roster
				// prints pages 1 to 3.
				pageCount = (pageImages == null ? 0 : pageImages.Length);
				break;
			case PrintRange.SomePages:
				int fromPage = printDialog.PrinterSettings.FromPage;
				int toPage = printDialog.PrinterSettings.ToPage;
				firstPage = (fromPage < 1 ? 1 : fromPage);
				// Here pageCount is the last page, not a count: a range of 2 to 3 gives firstPage
				// 2 and pageCount 3, so PrintPage prints page 2 and then page 3.
				pageCount = (toPage < 1 ? 1 : toPage);
				break;
			case PrintRange.CurrentPage:
				firstPage = 1;
				pageCount = 1;
				break;
		}
		// Rejects any range that starts or ends outside the rendered pages, such as page 4 of
		// three, before the preview starts.
		if (pageImages == null || firstPage < 1 || firstPage > pageImages.Length || pageCount < 1 || pageCount > pageImages.Length)
		{
			MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563519335),
				StringResources.GetString(563547474), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		printPreviewDialog.Icon = UiResources.IconResource04();
		// A paper size other than A4 or a landscape page only shows a warning; the preview still
		// opens.
		if (printDocument.DefaultPageSettings.PaperSize.Kind != PaperKind.A4 || printDocument.DefaultPageSettings.Landscape)
		{
			MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563547185),
				StringResources.GetString(563547474), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}
		// The preview dialog drives printDocument, so BeginPrint and PrintPage run from here.
		printPreviewDialog.ShowDialog(this);
	}

	void CloseButton_Click(object sender, EventArgs e)
	{
	}

	/// <summary>
	/// Tính số trang (mười người mỗi trang) và dựng ảnh các trang.
	/// </summary>
	void CalculatePages()
	{
		// Rounds up: 23 people give 23 / 10 = 2 with remainder 3, so 3 pages.
		int count = schedule.GetRosterCount();
		if (count > 0)
		{
			pageCount = count / 10;
			if (count % 10 != 0)
			{
				pageCount++;
			}
			RenderPages();
		}
	}

	/// <summary>
	/// Vẽ các trang của bảng phân công thành ảnh.
	/// </summary>
	void RenderPages()
	{
		// The same rounded-up count written as one expression: (23 + 9) / 10 = 3.
		int totalPages = (schedule.GetRosterCount() + 9) / 10;
		pageImages = new Bitmap[totalPages];
		float unitX = 0f;
		float unitY = 0f;
		float thickWidthX = 0f;
		float thickWidthY = 0f;
		float thinWidthX = 0f;
		float thinWidthY = 0f;
		Pen thickPenX = null;
		Pen thickPenY = null;
		Pen thinPenX = null;
		Pen thinPenY = null;
		Font largeFont = new Font(StringResources.GetString(563558342), 40f, FontStyle.Regular);
		Font smallFont = new Font(StringResources.GetString(563558342), 25f, FontStyle.Regular);
		float marginX = 0f;
		float marginY = 0f;
		// Index 0 is the narrow day-number column and index 1 is the width of each of the ten
		// person columns.
		float[] columnWidths = new float[2];
		// Index 0 is the tall header row holding names and numbers, and index 1 is the height of
		// one day row.
		float[] rowHeights = new float[2];
		int rosterCount = schedule.GetRosterCount();

		StringFormat measureFormat = new StringFormat();
		measureFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
		StringFormat centerFormat = new StringFormat();
		centerFormat.Alignment = StringAlignment.Center;
		centerFormat.LineAlignment = StringAlignment.Center;
		StringFormat leftFormat = new StringFormat();
		leftFormat.Alignment = StringAlignment.Near;
		leftFormat.LineAlignment = StringAlignment.Center;
		StringFormat rightFormat = new StringFormat();
		rightFormat.Alignment = StringAlignment.Far;
		rightFormat.LineAlignment = StringAlignment.Center;

		int pageIndex = -1;
		for (int page = 0; page < totalPages; page++)
		{
			pageIndex++;
			// Each page is a new bitmap, and RenderPages replaces the whole array, so a redraw
			// from PrintPage rebuilds every page.
			pageImages[pageIndex] = new Bitmap(2480, 3508);
			Graphics graphics = Graphics.FromImage(pageImages[pageIndex]);
			if (page == 0)
			{
				// Pens, fonts and sizes are set only on the first page and kept in the outer
				// variables for the later pages. Every length is a multiple of these units, so the
				// 10-unit margin is about 118 pixels.
				unitX = 11.811211f;
				unitY = 11.811049f;
				thickWidthX = 0.5f * unitX;
				thickWidthY = 0.5f * unitY;
				thinWidthX = 0.2f * unitX;
				thinWidthY = 0.2f * unitY;
				thickPenX = new Pen(Color.Black, thickWidthX);
				thickPenY = new Pen(Color.Black, thickWidthY);
				thinPenX = new Pen(Color.Black, thinWidthX);
				thinPenY = new Pen(Color.Black, thinWidthY);
				largeFont = new Font(StringResources.GetString(563558342), 40f, FontStyle.Regular);
				smallFont = new Font(StringResources.GetString(563558342), 25f, FontStyle.Regular);
				marginX = 10f * unitX;
				marginY = 10f * unitY;
				columnWidths[0] = 5f * unitX;
				columnWidths[1] = 18f * unitX;
				rowHeights[0] = 60f * unitY;
				rowHeights[1] = 5.5f * unitY;
			}

			// Đầu trang.
			float x = marginX;
			float y = marginY;
			float x2 = x;
			float y2 = y;
			y += 8f * unitY;
			// The dotted header line spans the day column and nine person columns, leaving the
			// last column's width for the page number text.
			x2 += columnWidths[0] + 9f * columnWidths[1];
			thickPenX.DashStyle = DashStyle.Dot;
			graphics.DrawLine(thickPenX, x, y, x2, y);
			string pageText = string.Concat(StringResources.GetString(563558346), (page + 1).ToString(),
				StringResources.GetString(563558335), totalPages.ToString());
			PointF pageTextLocation = new PointF(x2 + columnWidths[0], y - smallFont.GetHeight(graphics) / 2f);
			graphics.DrawString(pageText, smallFont, Brushes.Black, pageTextLocation);
			y += 1f * unitY;
			graphics.DrawString(StringResources.GetString(563558311), smallFont, Brushes.Black, x + 70f * unitY, y);
			y += 1f * unitY;
			RectangleF titleRect = new RectangleF(x, y, pageImages[pageIndex].Width - 2f * marginX, largeFont.GetHeight(graphics));
			graphics.DrawString(StringResources.GetString(563558274), largeFont, Brushes.Black, titleRect, leftFormat);
			graphics.DrawString(schedule.GetName(), largeFont, Brushes.Black, titleRect, rightFormat);
			y += 7f * unitY;

			// Khung bảng.
			thickPenX.DashStyle = DashStyle.Solid;
			thickPenY.DashStyle = DashStyle.Solid;
			PointF topLeft = new PointF(x, y);
			PointF bottomRight = new PointF(pageImages[pageIndex].Width - marginX, pageImages[pageIndex].Height - marginY);
			// The horizontal frame lines are extended by half the thick pen width at each end so
			// they meet the vertical lines at the corners.
			x2 = topLeft.X - thickWidthX / 2f;
			float lineEndX = bottomRight.X + thickWidthX / 2f;
			graphics.DrawLine(thickPenX, new PointF(x2, topLeft.Y), new PointF(lineEndX, topLeft.Y));
			graphics.DrawLine(thickPenX, new PointF(x2, bottomRight.Y), new PointF(lineEndX, bottomRight.Y));
			graphics.DrawLine(thickPenY, topLeft, new PointF(topLeft.X, bottomRight.Y));
			graphics.DrawLine(thickPenY, new PointF(bottomRight.X, topLeft.Y), bottomRight);

			// Các dòng ngày.
			y += rowHeights[0];
			int dayCount = schedule.GetSchedule().GetDayCount();
			graphics.DrawLine(thinPenX, topLeft.X, y, bottomRight.X, y);
			RectangleF dayRect = new RectangleF(topLeft.X + (thickWidthY - thinWidthY) / 2f, y, columnWidths[0] - thinWidthY, rowHeights[1]);
			// Shrinking the cell by the thin pen width keeps the shading inside the grid lines.
			dayRect.Inflate(-thinWidthX, -thinWidthY);
			DayInfo[] days = schedule.GetSchedule().GetDays();
			for (int day = 1; day <= dayCount; day++)
			{
				PageState state = days[day - 1].State;
				if (printDocument.DefaultPageSettings.Color)
				{
					// Set inside the loop, so the flag is only updated when the schedule has at
					// least one day.
					renderedInColor = true;
					if (state == PageState.Holiday)
					{
						graphics.FillRectangle(Brushes.Red, dayRect);
					}
					else if (state == PageState.Weekend)
					{
						graphics.FillRectangle(Brushes.DodgerBlue, dayRect);
					}
				}
				else
				{
					renderedInColor = false;
					if (state == PageState.Holiday)
					{
						graphics.FillRectangle(Brushes.DarkGray, dayRect);
					}
					else if (state == PageState.Weekend)
					{
						graphics.FillRectangle(Brushes.LightGray, dayRect);
					}
				}
				y += rowHeights[1];
				graphics.DrawLine(thinPenX, topLeft.X, y, bottomRight.X, y);
				// White text is used on both shaded states so the day number stays readable on the
				// fill.
				Brush textBrush = (state == PageState.Holiday || state == PageState.Weekend ? Brushes.White : Brushes.Black);
				graphics.DrawString(day.ToString(), smallFont, textBrush, dayRect, centerFormat);
				dayRect.Offset(0f, rowHeights[1]);
			}

			// Các cột người.
			x += columnWidths[0];
			graphics.DrawLine(thinPenY, x, topLeft.Y, x, y);
			// Ten person columns are always drawn, even on a last page with fewer people.
			for (int column = 0; column < 10; column++)
			{
				x += columnWidths[1];
				graphics.DrawLine(thinPenY, x, topLeft.Y, x, y);
			}
			x = topLeft.X + columnWidths[0] / 2f;
			y += 1f * unitY;
			graphics.DrawString(StringResources.GetString(563558253), smallFont, Brushes.Black, x, y);

			// Tiêu đề cột ngày (xoay dọc).
			string periodText = string.Concat(schedule.GetSchedule().GetKindName(), StringResources.GetString(563569888), schedule.GetYear().ToString());
			RectangleF headerRect = new RectangleF(topLeft, new SizeF(columnWidths[0], rowHeights[0]));
			SizeF periodSize = graphics.MeasureString(periodText, smallFont, (int)headerRect.Height, measureFormat);
			x2 = headerRect.X + (headerRect.Width - smallFont.GetHeight(graphics)) / 2f;
			// After the rotation below the text runs upward from this point, so y2 sits at the
			// bottom of the header cell, raised by half the space the measured text width leaves
			// free.
			y2 = headerRect.Y + headerRect.Height - (headerRect.Height - periodSize.Width) / 2f;
			// The saved state is restored after drawing so the rotation does not affect later
			// drawing.
			GraphicsState savedState = graphics.Save();
			graphics.TranslateTransform(x2, y2);
			graphics.RotateTransform(-90f);
			graphics.DrawString(periodText, smallFont, Brushes.Black, 0f, 0f);
			graphics.Restore(savedState);

			// Số thứ tự cột.
			RectangleF numberRect = new RectangleF(topLeft.X + columnWidths[0], topLeft.Y + headerRect.Height - 10f * unitY, columnWidths[1], 10f * unitY);
			for (int column = 1; column <= 10; column++)
			{
				// Numbers continue across pages: the second page (page 1) shows 11 to 20.
				int number = column + page * 10;
				graphics.DrawString(number.ToString(), largeFont, Brushes.Black, numberRect, centerFormat);
				numberRect.Offset(columnWidths[1], 0f);
			}

			// Tên người (xoay dọc), cột trống được kẻ dòng.
			RectangleF nameRect = new RectangleF(0f, 0f, rowHeights[0] - 10f * unitY, columnWidths[1]);
			thickPenX.DashStyle = DashStyle.Dot;
			x2 = topLeft.X + columnWidths[0];
			y2 = topLeft.Y + rowHeights[0] - 10f * unitY;
			savedState = graphics.Save();
			graphics.TranslateTransform(x2, y2);
			graphics.RotateTransform(-90f);
			for (int column = 0; column < 10; column++)
			{
				int rosterIndex = column + page * 10;
				// Columns past the last person get two dotted lines, at one and two thirds of the
				// column width.
				if (rosterIndex < rosterCount)
				{
					string name = schedule.GetEmployeeName(rosterIndex).Trim();
					graphics.DrawString(name, smallFont, Brushes.Black, nameRect, centerFormat);
				}
				else
				{
					x2 = nameRect.X;
					y2 = nameRect.Y + nameRect.Height / 3f;
					graphics.DrawLine(thickPenX, x2, y2, x2 + nameRect.Width, y2);
					y2 += nameRect.Height / 3f;
					graphics.DrawLine(thickPenX, x2, y2, x2 + nameRect.Width, y2);
				}
				nameRect.Offset(0f, columnWidths[1]);
			}
			graphics.Restore(savedState);

			if (page == 0)
			{
				// Only the first page appears in the form's picture box.
				previewPictureBox.Image = pageImages[0];
			}
		}
	}

	void PrintDocument_BeginPrint(object sender, PrintEventArgs e)
	{
		// Runs at the start of every pass, so the preview and the print that follows it both begin
		// at firstPage.
		currentPage = firstPage;
	}

	void PrintDocument_QueryPageSettings(object sender, QueryPageSettingsEventArgs e)
	{
	}

	void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
	{
		// When the printer's colour setting differs from the one the images were drawn with, all
		// pages are redrawn so the day shading matches.
		if (renderedInColor != e.PageSettings.Color)
		{
			RenderPages();
		}
		if (pageImages.Length > 0 && currentPage <= pageImages.Length)
		{
			Graphics graphics = e.Graphics;
			if (graphics.PageUnit != GraphicsUnit.Display)
			{
				graphics.PageUnit = GraphicsUnit.Display;
			}
			graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
			graphics.SmoothingMode = SmoothingMode.AntiAlias;
			graphics.TextRenderingHint = TextRenderingHint.AntiAlias;

			Bitmap image = pageImages[currentPage - 1];
			RectangleF bounds = graphics.VisibleClipBounds;
			// Image size in inches, from pixel size and resolution, so the scale below keeps the
			// page's shape.
			SizeF size = new SizeF(image.Width / image.HorizontalResolution, image.Height / image.VerticalResolution);
			// The smaller ratio makes the page fit both ways. At 96 dpi the image is about 25.8 by
			// 36.5 inches; in an 800 by 1100 area the scale is about 30.1, giving about 778 by
			// 1100 and an offset of about 11 on each side.
			float scale = Math.Min(bounds.Width / size.Width, bounds.Height / size.Height);
			size.Width *= scale;
			size.Height *= scale;
			float offsetX = (bounds.Width - size.Width) / 2f;
			float offsetY = (bounds.Height - size.Height) / 2f;
			graphics.DrawImage(image, bounds.X + offsetX, bounds.Y + offsetY, size.Width, size.Height);

			// HasMorePages stays true until the page whose number equals pageCount has been drawn.
			e.HasMorePages = currentPage < pageCount;
			currentPage++;
		}
	}

	void PrintDocument_EndPrint(object sender, PrintEventArgs e)
	{
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Creates the controls and wires the event handlers. printDialog and printPreviewDialog share
	/// printDocument, so page settings chosen in the print dialog also apply to the preview and to
	/// PrintPage.
	/// </summary>
	void InitializeComponent()
	{
		ComponentResourceManager resources = new ComponentResourceManager(typeof(PrintPreviewForm2));
		previewPictureBox = new PictureBox();
		printButton = new Button();
		closeButton = new Button();
		printDocument = new PrintDocument();
		printPreviewDialog = new PrintPreviewDialog();
		printDialog = new PrintDialog();
		((ISupportInitialize)previewPictureBox).BeginInit();
		SuspendLayout();
		// 
		// previewPictureBox
		// 
		previewPictureBox.BackColor = Color.White;
		previewPictureBox.BorderStyle = BorderStyle.FixedSingle;
		previewPictureBox.Location = new Point(1, 1);
		previewPictureBox.Name = StringResources.GetString(563519258);
		previewPictureBox.Size = new Size(425, 600);
		previewPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
		previewPictureBox.TabIndex = 0;
		previewPictureBox.TabStop = false;
		// 
		// printButton
		// 
		printButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		printButton.Location = new Point(12, 604);
		printButton.Name = StringResources.GetString(563549101);
		printButton.Size = new Size(89, 36);
		printButton.TabIndex = 1;
		printButton.Text = StringResources.GetString(563519415);
		printButton.UseVisualStyleBackColor = true;
		printButton.Click += new EventHandler(PrintButton_Click);
		// 
		// closeButton
		// 
		closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		closeButton.Location = new Point(326, 604);
		closeButton.Name = StringResources.GetString(563517695);
		closeButton.Size = new Size(89, 36);
		closeButton.TabIndex = 2;
		closeButton.Text = StringResources.GetString(563517666);
		closeButton.UseVisualStyleBackColor = true;
		closeButton.Click += new EventHandler(CloseButton_Click);
		// 
		// printDocument
		// 
		printDocument.DocumentName = StringResources.GetString(563558274);
		printDocument.PrintPage += new PrintPageEventHandler(PrintDocument_PrintPage);
		printDocument.QueryPageSettings += new QueryPageSettingsEventHandler(PrintDocument_QueryPageSettings);
		printDocument.EndPrint += new PrintEventHandler(PrintDocument_EndPrint);
		printDocument.BeginPrint += new PrintEventHandler(PrintDocument_BeginPrint);
		// 
		// printPreviewDialog
		// 
		printPreviewDialog.AutoScrollMargin = new Size(0, 0);
		printPreviewDialog.AutoScrollMinSize = new Size(0, 0);
		printPreviewDialog.ClientSize = new Size(400, 300);
		printPreviewDialog.Document = printDocument;
		printPreviewDialog.Enabled = true;
		printPreviewDialog.Icon = (Icon)resources.GetObject(StringResources.GetString(563547890));
		printPreviewDialog.Name = StringResources.GetString(563519418);
		printPreviewDialog.Visible = false;
		printPreviewDialog.Load += new EventHandler(PrintPreviewDialog_Load);
		// 
		// printDialog
		// 
		printDialog.AllowPrintToFile = false;
		printDialog.AllowSomePages = true;
		printDialog.Document = printDocument;
		printDialog.ShowNetwork = false;
		printDialog.UseEXDialog = true;
		// 
		// PrintPreviewForm2
		// 
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(427, 652);
		Controls.Add(closeButton);
		Controls.Add(printButton);
		Controls.Add(previewPictureBox);
		FormBorderStyle = FormBorderStyle.FixedSingle;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = StringResources.GetString(563517662);
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		Text = StringResources.GetString(563517622);
		Load += new EventHandler(PrintPreviewForm2_Load);
		((ISupportInitialize)previewPictureBox).EndInit();
		ResumeLayout(false);
	}
}
