using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The explorer's panel of five image buttons (Export, Print, Copy, Preview, Collapse). The owner
/// swaps the images on hover and press; a disabled button shows its disabled image and raises no
/// mouse events. Per button, Press/Click/Release/Reset/Leave are raised on MouseDown/MouseUp/
/// MouseEnter/MouseLeave/MouseMove.
/// </summary>
internal sealed class ImageToolbar : UserControl
{
	public delegate void ExportPressHandler(object sender, MouseEventArgs e);
	public delegate void ExportClickHandler(object sender, MouseEventArgs e);
	public delegate void ExportReleaseHandler(object sender, EventArgs e);
	public delegate void ExportResetHandler(object sender, EventArgs e);
	public delegate void ExportLeaveHandler(object sender, MouseEventArgs e);
	public delegate void PrintPressHandler(object sender, MouseEventArgs e);
	public delegate void PrintClickHandler(object sender, MouseEventArgs e);
	public delegate void PrintReleaseHandler(object sender, EventArgs e);
	public delegate void PrintResetHandler(object sender, EventArgs e);
	public delegate void PrintLeaveHandler(object sender, MouseEventArgs e);
	public delegate void CopyPressHandler(object sender, MouseEventArgs e);
	public delegate void CopyClickHandler(object sender, MouseEventArgs e);
	public delegate void CopyReleaseHandler(object sender, EventArgs e);
	public delegate void CopyResetHandler(object sender, EventArgs e);
	public delegate void CopyLeaveHandler(object sender, MouseEventArgs e);
	public delegate void PreviewPressHandler(object sender, MouseEventArgs e);
	public delegate void PreviewClickHandler(object sender, MouseEventArgs e);
	public delegate void PreviewReleaseHandler(object sender, EventArgs e);
	public delegate void PreviewResetHandler(object sender, EventArgs e);
	public delegate void PreviewLeaveHandler(object sender, MouseEventArgs e);
	public delegate void CollapsePressHandler(object sender, MouseEventArgs e);
	public delegate void CollapseClickHandler(object sender, MouseEventArgs e);
	public delegate void CollapseReleaseHandler(object sender, EventArgs e);
	public delegate void CollapseResetHandler(object sender, EventArgs e);
	public delegate void CollapseLeaveHandler(object sender, MouseEventArgs e);

	private FlowLayoutPanel panel;
	private PictureBox[] buttons = new PictureBox[5];
	private Image[] images = new Image[5];
	private Image[] disabledImages = new Image[5];

	public ImageToolbar()
	{
		this.panel = new FlowLayoutPanel();
		this.panel.Dock = DockStyle.Fill;
		this.Controls.Add(this.panel);
		for (int i = 0; i < this.buttons.Length; i++)
		{
			this.buttons[i] = new PictureBox();
			this.buttons[i].Size = new Size(56, 52);
			this.buttons[i].SizeMode = PictureBoxSizeMode.Zoom;
			this.panel.Controls.Add(this.buttons[i]);
		}
	}

	public void SetButtonBackColor(Color color)
	{
		foreach (PictureBox button in this.buttons)
			button.BackColor = color;
	}

	private void SetImage(int index, Image image)
	{
		this.images[index] = image;
		if (this.buttons[index].Enabled)
			this.buttons[index].Image = image;
	}

	private void SetDisabledImage(int index, Image image)
	{
		this.disabledImages[index] = image;
		if (!this.buttons[index].Enabled)
			this.buttons[index].Image = image;
	}

	private void SetEnabled(int index, bool enabled)
	{
		this.buttons[index].Enabled = enabled;
		this.buttons[index].Image = enabled ? this.images[index] : this.disabledImages[index];
	}

	public void SetExportImage(Image image) { this.SetImage(0, image); }
	public void SetExportDisabledImage(Image image) { this.SetDisabledImage(0, image); }
	public void SetExportEnabled(bool enabled) { this.SetEnabled(0, enabled); }
	public void SetPrintImage(Image image) { this.SetImage(1, image); }
	public void SetPrintDisabledImage(Image image) { this.SetDisabledImage(1, image); }
	public void SetPrintEnabled(bool enabled) { this.SetEnabled(1, enabled); }
	public void SetCopyImage(Image image) { this.SetImage(2, image); }
	public void SetCopyDisabledImage(Image image) { this.SetDisabledImage(2, image); }
	public void SetCopyEnabled(bool enabled) { this.SetEnabled(2, enabled); }
	public void SetPreviewImage(Image image) { this.SetImage(3, image); }
	public void SetPreviewDisabledImage(Image image) { this.SetDisabledImage(3, image); }
	public void SetPreviewEnabled(bool enabled) { this.SetEnabled(3, enabled); }
	public void SetCollapseImage(Image image) { this.SetImage(4, image); }
	public void SetCollapseDisabledImage(Image image) { this.SetDisabledImage(4, image); }
	public void SetCollapseEnabled(bool enabled) { this.SetEnabled(4, enabled); }

	public void AddHandler(ExportPressHandler handler) { this.buttons[0].MouseDown += new MouseEventHandler(handler); }
	public void AddHandler(ExportClickHandler handler) { this.buttons[0].MouseUp += new MouseEventHandler(handler); }
	public void AddHandler(ExportReleaseHandler handler) { this.buttons[0].MouseEnter += new EventHandler(handler); }
	public void AddHandler(ExportResetHandler handler) { this.buttons[0].MouseLeave += new EventHandler(handler); }
	public void AddHandler(ExportLeaveHandler handler) { this.buttons[0].MouseMove += new MouseEventHandler(handler); }
	public void AddHandler(PrintPressHandler handler) { this.buttons[1].MouseDown += new MouseEventHandler(handler); }
	public void AddHandler(PrintClickHandler handler) { this.buttons[1].MouseUp += new MouseEventHandler(handler); }
	public void AddHandler(PrintReleaseHandler handler) { this.buttons[1].MouseEnter += new EventHandler(handler); }
	public void AddHandler(PrintResetHandler handler) { this.buttons[1].MouseLeave += new EventHandler(handler); }
	public void AddHandler(PrintLeaveHandler handler) { this.buttons[1].MouseMove += new MouseEventHandler(handler); }
	public void AddHandler(CopyPressHandler handler) { this.buttons[2].MouseDown += new MouseEventHandler(handler); }
	public void AddHandler(CopyClickHandler handler) { this.buttons[2].MouseUp += new MouseEventHandler(handler); }
	public void AddHandler(CopyReleaseHandler handler) { this.buttons[2].MouseEnter += new EventHandler(handler); }
	public void AddHandler(CopyResetHandler handler) { this.buttons[2].MouseLeave += new EventHandler(handler); }
	public void AddHandler(CopyLeaveHandler handler) { this.buttons[2].MouseMove += new MouseEventHandler(handler); }
	public void AddHandler(PreviewPressHandler handler) { this.buttons[3].MouseDown += new MouseEventHandler(handler); }
	public void AddHandler(PreviewClickHandler handler) { this.buttons[3].MouseUp += new MouseEventHandler(handler); }
	public void AddHandler(PreviewReleaseHandler handler) { this.buttons[3].MouseEnter += new EventHandler(handler); }
	public void AddHandler(PreviewResetHandler handler) { this.buttons[3].MouseLeave += new EventHandler(handler); }
	public void AddHandler(PreviewLeaveHandler handler) { this.buttons[3].MouseMove += new MouseEventHandler(handler); }
	public void AddHandler(CollapsePressHandler handler) { this.buttons[4].MouseDown += new MouseEventHandler(handler); }
	public void AddHandler(CollapseClickHandler handler) { this.buttons[4].MouseUp += new MouseEventHandler(handler); }
	public void AddHandler(CollapseReleaseHandler handler) { this.buttons[4].MouseEnter += new EventHandler(handler); }
	public void AddHandler(CollapseResetHandler handler) { this.buttons[4].MouseLeave += new EventHandler(handler); }
	public void AddHandler(CollapseLeaveHandler handler) { this.buttons[4].MouseMove += new MouseEventHandler(handler); }
}
