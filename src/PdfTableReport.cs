/*
 * Lays out a one-page PDF table from a DataTable and saves it. The table has a label column,
 * nineteen fixed header captions, and one row per data row, followed by a footer. Progress is
 * reported by setting pageIndex and calling OnBeforeBuild: 20 after the page header, 30 after the
 * column header, plus 10 per row, then 90 before saving and 100 after. Subclasses draw their own
 * page header through DrawPageHeader and may restyle cells through DrawCellText.
 */
using System;
using System.Data;
using System.Text;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

internal abstract class PdfTableReport
	: PdfReport
{

	#region Constructors...

	public PdfTableReport(DataTable table, ReportContext f, short pz)
		: base(table, f, pz)
	{
	}

	#endregion

	#region Methods...

	protected override ReportResult BuildDocument(string filename)
	{
		// Widths are worked out for a 297 mm page whatever pageSize is. The margin is 15 mm, the
		// first column 25 mm, and the rest is shared equally: with 20 columns, (297 − 30 − 25) /
		// 19 ≈ 12.74 mm each.
		double maorg = XUnit.FromMillimeter(15).Point;
		double korg = XUnit.FromMillimeter(25).Point;
		double page = XUnit.FromMillimeter(297).Point;
		this.ReportDate = DateTime.Now;
		// widths[0] is the label column, widths[1] is each data column (filled in next), and
		// widths[2] is the 10 mm row height.
		double[] widths = new double[] { XUnit.FromMillimeter(25).Point, 0, XUnit.FromMillimeter(10).Point };
		widths[1] = (page - (maorg + maorg + widths[0])) / (this.Table.Columns.Count - 1);
		double head = XUnit.FromMillimeter(25).Point;
		XRect xr = new XRect();
		XRect cr;
		double x = 0;
		double y = 0;
		// Total table width is 25 mm plus 242 mm, so 267 mm. Centering gives x = (297 − 267) / 2 =
		// 15 mm, the margin, truncated to whole points.
		double hg = widths[0] + widths[1] * (this.Table.Columns.Count - 1);
		x = (int)((page - hg) / 2);
		PdfPage pg = this.document.AddPage();
		pg.Size = this.pageSize;
		// A4 is turned to landscape so the 297 mm side is the width; any other size stays
		// portrait.
		if (this.pageSize == PageSize.A4)
		{
			pg.Orientation = PageOrientation.Landscape;
		}
		else
		{
			pg.Orientation = PageOrientation.Portrait;
		}
		XGraphics xg = XGraphics.FromPdfPage(pg);
		TextBlockWriter dr = new TextBlockWriter(xg);
		this.DrawPageHeader(xg, x, korg);

		this.pageIndex = 20;
		this.OnBeforeBuild();
		// The table top sits 10 mm below the header area, at 35 mm. Its height is 25 mm of header
		// plus 10 mm per row, so 12 rows give 145 mm. All rows go on this one page.
		y += korg + XUnit.FromMillimeter(10).Point;
		xr.Location = new XPoint(x, y);
		double th = head;
		th += widths[2] * this.Table.Rows.Count;
		xr.Size = new XSize(hg, th);
		xg.DrawRectangle(this.ThickPen, xr);
		x += widths[0];
		xg.DrawLine(this.MediumPen, new XPoint(x, y), new XPoint(x, y + xr.Height));
		xg.DrawLine(this.MediumPen, new XPoint(xr.X, xr.Y + head), new XPoint(xr.X + xr.Size.Width, xr.Y + head));
		cr = new XRect(xr.Location, new XSize(widths[0], head));
		// Only Selected and All put a caption in the top-left cell; any other Settings value
		// leaves it blank.
		switch (this.Settings)
		{
			case ReportContext.Selected:
				{
					xg.DrawString(StringResources.esp(563556392), this.HeaderFont, XBrushes.Black, cr, this.CenterFormat);
					break;
				}
			case ReportContext.All:
				{
					xg.DrawString(StringResources.esp(563556616), this.HeaderFont, XBrushes.Black, cr, this.CenterFormat);
					break;
				}
		}

		// Each of the nineteen blocks moves x one column to the right and draws that column's
		// right border. The captions therefore line up with the data cells only when the table has
		// exactly twenty columns.
		cr = new XRect(x, y, widths[1], head);
		x += widths[1];
		xg.DrawLine(this.MediumPen, new XPoint(x, y), new XPoint(x, y + xr.Height));
		dr.DrawString(this.InfoLine1, this.HeaderFont, XBrushes.Black, cr, this.CenterFormat);
		cr = new XRect(x, y, widths[1], head);
		x += widths[1];
		xg.DrawLine(this.MediumPen, new XPoint(x, y), new XPoint(x, y + xr.Height));
		dr.DrawString(this.InfoLine2, this.HeaderFont, XBrushes.Black, cr, this.CenterFormat);
		cr = new XRect(x, y, widths[1], head);
		x += widths[1];
		xg.DrawLine(this.MediumPen, new XPoint(x, y), new XPoint(x, y + xr.Height));
		dr.DrawString(this.InfoLine3, this.HeaderFont, XBrushes.Black, cr, this.CenterFormat);
		cr = new XRect(x, y, widths[1], head);
		x += widths[1];
		xg.DrawLine(this.MediumPen, new XPoint(x, y), new XPoint(x, y + xr.Height));
		dr.DrawString(this.InfoLine4, this.HeaderFont, XBrushes.Black, cr, this.CenterFormat);
		cr = new XRect(x, y, widths[1], head);
		x += widths[1];
		xg.DrawLine(this.MediumPen, new XPoint(x, y), new XPoint(x, y + xr.Height));
		dr.DrawString(this.InfoLine5, this.HeaderFont, XBrushes.Black, cr, this.CenterFormat);
		cr = new XRect(x, y, widths[1], head);
		x += widths[1];
		xg.DrawLine(this.MediumPen, new XPoint(x, y), new XPoint(x, y + xr.Height));
		dr.DrawString(this.InfoLine6, this.HeaderFont, XBrushes.Black, cr, this.CenterFormat);
		cr = new XRect(x, y, widths[1], head);
		x += widths[1];
		xg.DrawLine(this.MediumPen, new XPoint(x, y), new XPoint(x, y + xr.Height));
		dr.DrawString(this.InfoLine7, this.HeaderFont, XBrushes.Black, cr, this.CenterFormat);
		cr = new XRect(x, y, widths[1], head);
		x += widths[1];
		xg.DrawLine(this.MediumPen, new XPoint(x, y), new XPoint(x, y + xr.Height));
		dr.DrawString(this.InfoLine8, this.HeaderFont, XBrushes.Black, cr, this.CenterFormat);
		cr = new XRect(x, y, widths[1], head);
		x += widths[1];
		xg.DrawLine(this.MediumPen, new XPoint(x, y), new XPoint(x, y + xr.Height));
		dr.DrawString(this.InfoLine9, this.HeaderFont, XBrushes.Black, cr, this.CenterFormat);
		cr = new XRect(x, y, widths[1], head);
		x += widths[1];
		xg.DrawLine(this.MediumPen, new XPoint(x, y), new XPoint(x, y + xr.Height));
		dr.DrawString(this.InfoLine10, this.HeaderFont, XBrushes.Black, cr, this.CenterFormat);
		cr = new XRect(x, y, widths[1], head);
		x += widths[1];
		xg.DrawLine(this.MediumPen, new XPoint(x, y), new XPoint(x, y + xr.Height));
		dr.DrawString(this.InfoLine11, this.HeaderFont, XBrushes.Black, cr, this.CenterFormat);
		cr = new XRect(x, y, widths[1], head);
		x += widths[1];
		xg.DrawLine(this.MediumPen, new XPoint(x, y), new XPoint(x, y + xr.Height));
		dr.DrawString(this.InfoLine12, this.HeaderFont, XBrushes.Black, cr, this.CenterFormat);
		cr = new XRect(x, y, widths[1], head);
		x += widths[1];
		xg.DrawLine(this.MediumPen, new XPoint(x, y), new XPoint(x, y + xr.Height));
		dr.DrawString(this.InfoLine13, this.HeaderFont, XBrushes.Black, cr, this.CenterFormat);
		cr = new XRect(x, y, widths[1], head);
		x += widths[1];
		xg.DrawLine(this.MediumPen, new XPoint(x, y), new XPoint(x, y + xr.Height));
		dr.DrawString(this.InfoLine14, this.HeaderFont, XBrushes.Black, cr, this.CenterFormat);
		cr = new XRect(x, y, widths[1], head);
		x += widths[1];
		xg.DrawLine(this.MediumPen, new XPoint(x, y), new XPoint(x, y + xr.Height));
		dr.DrawString(this.InfoLine15, this.HeaderFont, XBrushes.Black, cr, this.CenterFormat);
		cr = new XRect(x, y, widths[1], head);
		x += widths[1];
		xg.DrawLine(this.MediumPen, new XPoint(x, y), new XPoint(x, y + xr.Height));
		dr.DrawString(this.InfoLine16, this.HeaderFont, XBrushes.Black, cr, this.CenterFormat);
		cr = new XRect(x, y, widths[1], head);
		x += widths[1];
		xg.DrawLine(this.MediumPen, new XPoint(x, y), new XPoint(x, y + xr.Height));
		dr.DrawString(this.InfoLine17, this.HeaderFont, XBrushes.Black, cr, this.CenterFormat);
		cr = new XRect(x, y, widths[1], head);
		x += widths[1];
		xg.DrawLine(this.MediumPen, new XPoint(x, y), new XPoint(x, y + xr.Height));
		dr.DrawString(this.InfoLine18, this.HeaderFont, XBrushes.Black, cr, this.CenterFormat);
		cr = new XRect(x, y, widths[1], head);
		x += widths[1];
		xg.DrawLine(this.MediumPen, new XPoint(x, y), new XPoint(x, y + xr.Height));
		dr.DrawString(this.InfoLine19, this.HeaderFont, XBrushes.Black, cr, this.CenterFormat);

		this.pageIndex = 30;
		this.OnBeforeBuild();

		for (int i = 0; i < this.Table.Rows.Count; i++)
		{
			for (int j = 0; j < this.Table.Columns.Count; j++)
			{
				// Column 0 is written left-aligned, 2 mm in, behind a fixed prefix. DBNull cells
				// in the other columns are skipped and stay blank.
				if (j == 0)
				{
					cr = new XRect(new XPoint(xr.Left + XUnit.FromMillimeter(2).Point, xr.Top + head + i * widths[2]), new XSize(widths[0], widths[2]));
					this.DrawCellText(xg, StringResources.esp(563569888) + this.Table.Rows[i][j].ToString(), cr, this.LeftMiddleFormat, i);
				}
				else if (this.Table.Rows[i][j] != DBNull.Value)
				{
					cr = new XRect(new XPoint(xr.Left + widths[0] + (j - 1) * widths[1], xr.Top + head + i * widths[2]), new XSize(widths[1], widths[2]));
					string hoho = null;
					switch (this.Settings)
					{
						case ReportContext.Selected:
							{
								// Selected cells must hold TimeSpan and All cells double; any
								// other type makes the cast throw. Other Settings values pass null
								// text.
								hoho = this.Layout.FormatSignedDuration((TimeSpan)this.Table.Rows[i][j]);
								break;
							}
						case ReportContext.All:
							{
								hoho = this.Layout.FormatNumber((double)this.Table.Rows[i][j]);
								break;
							}
					}

					this.DrawCellText(xg, hoho, cr, this.CenterFormat, i);
				}
			}

			// Rules off each row at its bottom edge: the table top, plus the header, plus (i + 1)
			// row heights.
			xg.DrawLine(this.MediumPen, new XPoint(xr.Left, xr.Top + head + (i + 1) * widths[2]), new XPoint(xr.Right, xr.Top + head + (i + 1) * widths[2]));
			this.pageIndex += 10;
			this.OnBeforeBuild();
		}

		// The footer starts right under the table, at its bottom edge truncated to whole points.
		y = (int)(xr.Top + xr.Height);
		cr = new XRect(xr.Left, y, hg, widths[2]);

		switch (this.Settings)
		{
			case ReportContext.Selected:
				{
					xg.DrawString(StringResources.esp(563557118), this.HeaderFont, XBrushes.Black, cr, this.LeftMiddleFormat);
					break;
				}
			case ReportContext.All:
				{
					xg.DrawString(StringResources.esp(563557041), this.HeaderFont, XBrushes.Black, cr, this.LeftMiddleFormat);
					break;
				}
		}

		StringBuilder oho = new StringBuilder(512);
		y += this.HeaderFont.Height;
		// The right-aligned footer holds page number and count and the report date. An extra text
		// with the product version is added when the owner is empty or the expiry time has passed.
		oho.Append(StringResources.esp(563557002) + this.pageNumber + StringResources.esp(563556988) + this.pageCount);
		oho.Append(StringResources.esp(563556962) + this.ReportDate);
		cr = new XRect(xr.Left, y, hg, widths[2]);
		if (String.IsNullOrEmpty(SettingsHub.GetOwner()) || SettingsHub.GetExpiry() < DateTime.Now)
		{
			oho.Append(StringResources.esp(563558200) + System.Windows.Forms.Application.ProductVersion + StringResources.esp(563558163));
		}
		xg.DrawString(oho.ToString(), this.SmallFont, XBrushes.Black, cr, this.RightMiddleFormat);
		x = (int)xr.Left;
		// Moves three header-font heights lower for the last left-aligned line.
		y += this.HeaderFont.Height * 3;
		cr = new XRect(x, y, hg, widths[2]);
		xg.DrawString(StringResources.esp(563556921), this.SmallFont, XBrushes.Black, cr, this.LeftMiddleFormat);

		this.pageIndex = 90;
		this.OnBeforeBuild();
		// res stays null when saving works. If Save throws, the message becomes an Error result.
		// Either way progress still reaches 100 before returning.
		ReportResult res = null;
		try
		{
			this.document.Save(filename);
		}
		catch (Exception ex)
		{
			res = new ReportResult(ex.Message + StringResources.esp(563556594), MessageSeverity.Error);
		}

		this.pageIndex = 100;
		this.OnBeforeBuild();

		return res;
	}

	/// <summary>
	/// Empty hook called before the table is drawn. It receives the table's left x and the 25 mm
	/// top offset as hg.
	/// </summary>
	protected virtual void DrawPageHeader(XGraphics g, double x, double hg)
	{
	}

	/// <summary>
	/// Rows 0 and 2 (zero-based data rows) use the bold small font and all others the plain one.
	/// The non-short-circuit | gives the same result as || here.
	/// </summary>
	protected virtual void DrawCellText(XGraphics g, string s, XRect xr, XStringFormat f, int row)
	{
		if (row == 0 | row == 2)
		{
			g.DrawString(s, this.SmallBoldFont, XBrushes.Black, xr, f);
		}
		else
		{
			g.DrawString(s, this.SmallFont, XBrushes.Black, xr, f);
		}
	}

	#endregion
}
