/*
 * Provides a transparent user control that fills and reacts to only a triangle of its area. The
 * constructor builds the outline path from the size the control has at that moment, turns the path
 * into HitRegion and sets the starting fill color. The paint handler clips to the outline and
 * fills HitRegion with CurrentColor. The mouse-move handler shows a hand cursor only over the
 * region. Subclasses change CurrentColor and reuse HitRegion for their own hit tests. The outline
 * is built only in the constructor, so resizing the control later does not reshape it.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

///////////////////////////////////////////////////////////////////////////////////////////////
/// Implementacja klasy RegionControlBase.

public class RegionControlBase : System.Windows.Forms.UserControl
{
	//------------------------------------------------------------------------------------------
	/// Publiczny konstruktor bezparametryczny.

	public RegionControlBase
	()
	{
		// Inicjalizuje siê domyœlne opcje wyœwietlania kontrolki.
		// Ta metoda jest wywo³ywana przez konstruktor, wiêc nie jest wymagane
		// jej wywo³anie z aplikacji.
		InitializeComponent();

		// Przygotowuje siê obszar graficzny kontrolki.
		outline = CreateOutline();
		// This must come after CreateOutline, because the region is copied from the finished path.
		HitRegion = new Region(outline);

		// Ustawia siê ¿¹dany kolor t³a ³¹cznika grafu.
		CurrentColor = DefaultColor;
	}

	//------------------------------------------------------------------------------------------
	/// Sk³adowe kontrolki.

	protected Color CurrentColor;
	protected Color DefaultColor = Color.FromArgb(255, 255, 192);
	protected Color ActiveColor = Color.Red;
	/// <summary>
	/// Shared with subclasses as the area in client coordinates that counts as a hit.
	/// </summary>
	protected Region HitRegion;

	//------------------------------------------------------------------------------------------

	private GraphicsPath outline;

	/// <summary>
	/// Builds a triangle with corners at (0,0), (Width,0) and (Width,Height); the last edge runs
	/// diagonally back to the origin. For a 100 by 50 control this covers the upper-right half. It
	/// also stores the path in the outline field itself.
	/// </summary>
	private GraphicsPath CreateOutline
	()
	{
		outline = new GraphicsPath();
		outline.AddLine(0, 0, this.Width, 0);
		outline.AddLine(this.Width, 0, this.Width, this.Height);
		outline.AddLine(this.Width, this.Height, 0, 0);
		outline.CloseFigure();

		return outline;
	}

	//==========================================================================================
	// Metody obs³ugi zdarzeñ.
	//==========================================================================================

	//------------------------------------------------------------------------------------------

	protected virtual void OnRegionPaint
	(object sender, PaintEventArgs e)
	{
		Graphics graphics = e.Graphics;
		// The clip keeps the fill inside the triangle even though the control paints over its
		// whole rectangle.
		graphics.SetClip(outline);
		graphics.FillRegion(new SolidBrush(CurrentColor), HitRegion);
		return;
	}


	//------------------------------------------------------------------------------------------

	protected virtual void OnRegionMouseMove
	(object sender, MouseEventArgs e)
	{
		// e.Location is in client coordinates, the same space as HitRegion.
		if (HitRegion.IsVisible(e.Location))
		{
			this.Cursor = Cursors.Hand;
		}
		else
		{
			this.Cursor = Cursors.Default;
		}

		return;
	}


	//==========================================================================================
	// Niestandardowa obs³uga niszczenia obiektu.
	//==========================================================================================

	//------------------------------------------------------------------------------------------
	/// Sk³adowe na potrzeby niszczenia okna w kontrolce.

	private System.ComponentModel.IContainer components = null;

	//------------------------------------------------------------------------------------------

	protected override void Dispose
	(bool disposing)
	{
		// Disposes the designer container only on an explicit dispose, not during finalization.
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}


	//==========================================================================================
	// Kod generowany, nie wolno go zmieniaæ w edytorze.
	//==========================================================================================

	#region Windows Form Designer generated code

	private void InitializeComponent()
	{
		this.SuspendLayout();
		// 
		// RegionControlBase
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.BackColor = Color.Transparent;
		this.Name = StringResources.esp(563549787);
		this.Paint += new PaintEventHandler(this.OnRegionPaint);
		this.MouseMove += new MouseEventHandler(this.OnRegionMouseMove);
		this.ResumeLayout(false);
	}
	#endregion
}
