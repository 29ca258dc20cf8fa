using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A caption in the PageStrip. A group header only shows its text; NavigationItem adds the
/// selectable entries, which raise ItemSelected when clicked.
/// </summary>
public class NavigationGroup : UserControl
{
	public delegate void ThumbnailEventHandler(object sender, EventArgs e);

	public event ThumbnailEventHandler ItemSelected;

	protected Label caption;

	public NavigationGroup()
	{
		this.caption = new Label();
		this.caption.Dock = DockStyle.Fill;
		this.caption.TextAlign = ContentAlignment.MiddleLeft;
		this.caption.Font = new Font(this.Font, FontStyle.Bold);
		this.caption.ForeColor = PageStrip.ForestGreenColor;
		this.Controls.Add(this.caption);
		this.Height = 26;
		this.BackColor = PageStrip.WhiteColor;
	}

	public override string Text
	{
		get { return this.caption.Text; }
		set { this.caption.Text = value; }
	}

	/// <summary>
	/// Clears the highlight of a selected entry; a header has none.
	/// </summary>
	public virtual void Deselect()
	{
	}

	protected void RaiseSelected(EventArgs e)
	{
		if (this.ItemSelected != null)
		{
			this.ItemSelected(this, e);
		}
	}
}
