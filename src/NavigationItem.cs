using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A selectable entry of the PageStrip: hover shows it tan, a click selects it (yellow-green) and
/// raises ItemSelected, so the strip deselects the others and reports the selection.
/// </summary>
public sealed class NavigationItem : NavigationGroup
{
	private bool selected;

	public NavigationItem()
	{
		this.caption.Font = this.Font;
		this.caption.ForeColor = Color.Black;
		this.caption.Padding = new Padding(12, 0, 0, 0);
		this.caption.Cursor = Cursors.Hand;
		this.Height = 22;
		this.caption.Click += new EventHandler(this.OnCaptionClick);
		this.caption.MouseEnter += new EventHandler(this.OnCaptionEnter);
		this.caption.MouseLeave += new EventHandler(this.OnCaptionLeave);
	}

	public void Select(EventArgs e)
	{
		this.selected = true;
		this.BackColor = PageStrip.YellowGreenColor;
		this.RaiseSelected(e);
	}

	public override void Deselect()
	{
		this.selected = false;
		this.BackColor = PageStrip.WhiteColor;
	}

	private void OnCaptionClick(object sender, EventArgs e)
	{
		this.Select(e);
	}

	private void OnCaptionEnter(object sender, EventArgs e)
	{
		if (!this.selected)
			this.BackColor = PageStrip.TanColor;
	}

	private void OnCaptionLeave(object sender, EventArgs e)
	{
		if (!this.selected)
			this.BackColor = PageStrip.WhiteColor;
	}
}
