/*
 * Lays out header picture, navigation strip, image toolbar and desktop panel, wiring toolbar and
 * form events.
 */
using Grafik;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class MainForm5 : Form
{
	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.borderedPictureBox1 = new PictureBox();
		this.saveFileDialog1 = new SaveFileDialog();
		this.buttonCollection1 = new ImageToolbar();
		this.mainMenuStrip1 = new PageStrip();
		this.panel1Desktop = new Panel();
		((ISupportInitialize) this.borderedPictureBox1).BeginInit();
		base.SuspendLayout();
		this.borderedPictureBox1.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
		this.borderedPictureBox1.BackColor = Color.White;
		this.borderedPictureBox1.BackgroundImage = UiResources.ImageResource79();
		this.borderedPictureBox1.BackgroundImageLayout = ImageLayout.Stretch;
		this.borderedPictureBox1.Location = new Point(0, 0);
		this.borderedPictureBox1.Margin = new Padding(4);
		this.borderedPictureBox1.Name = StringResources.Get(563571635);
		this.borderedPictureBox1.Size = new Size(1193, 96);
		this.borderedPictureBox1.TabIndex = 4;
		this.borderedPictureBox1.TabStop = false;
		this.saveFileDialog1.DefaultExt = StringResources.Get(563544858);
		this.saveFileDialog1.Filter = StringResources.Get(563527003);
		this.saveFileDialog1.Title = StringResources.Get(563526959);
		this.buttonCollection1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
		this.buttonCollection1.BackColor = SystemColors.Control;
		this.buttonCollection1.SetPreviewDisabledImage(null);
		this.buttonCollection1.SetPreviewEnabled(true);
		this.buttonCollection1.SetPreviewImage(UiResources.ImageResource15());
		this.buttonCollection1.SetCollapseDisabledImage(null);
		this.buttonCollection1.SetCollapseEnabled(true);
		this.buttonCollection1.SetCollapseImage(UiResources.ImageResource18());
		this.buttonCollection1.SetCopyDisabledImage(null);
		this.buttonCollection1.SetCopyEnabled(true);
		this.buttonCollection1.SetCopyImage(UiResources.ImageResource21());
		this.buttonCollection1.SetPrintDisabledImage(null);
		this.buttonCollection1.SetPrintEnabled(true);
		this.buttonCollection1.SetPrintImage(UiResources.ImageResource24());
		this.buttonCollection1.SetExportDisabledImage(null);
		this.buttonCollection1.SetExportEnabled(true);
		this.buttonCollection1.SetExportImage(UiResources.ImageResource27());
		this.buttonCollection1.Location = new Point(5, 572);
		this.buttonCollection1.Margin = new Padding(5);
		this.buttonCollection1.Name = StringResources.Get(563526915);
		this.buttonCollection1.Padding = new Padding(4);
		this.buttonCollection1.Size = new Size(197, 123);
		this.buttonCollection1.TabIndex = 8;
		this.buttonCollection1.AddHandler(new ImageToolbar.ExportPressHandler(this.ExportButton_MouseDown));
		this.buttonCollection1.AddHandler(new ImageToolbar.ExportClickHandler(this.ExportButton_MouseUp));
		this.buttonCollection1.AddHandler(new ImageToolbar.ExportReleaseHandler(this.ExportButton_MouseEnter));
		this.buttonCollection1.AddHandler(new ImageToolbar.ExportResetHandler(this.ExportButton_MouseLeave));
		this.buttonCollection1.AddHandler(new ImageToolbar.ExportLeaveHandler(this.ExportButton_MouseMove));
		this.buttonCollection1.AddHandler(new ImageToolbar.PrintPressHandler(this.PrintButton_MouseDown));
		this.buttonCollection1.AddHandler(new ImageToolbar.PrintClickHandler(this.PrintButton_MouseUp));
		this.buttonCollection1.AddHandler(new ImageToolbar.PrintReleaseHandler(this.PrintButton_MouseEnter));
		this.buttonCollection1.AddHandler(new ImageToolbar.PrintResetHandler(this.PrintButton_MouseLeave));
		this.buttonCollection1.AddHandler(new ImageToolbar.PrintLeaveHandler(this.PrintButton_MouseMove));
		this.buttonCollection1.AddHandler(new ImageToolbar.CopyPressHandler(this.CopyButton_MouseDown));
		this.buttonCollection1.AddHandler(new ImageToolbar.CopyClickHandler(this.CopyButton_MouseUp));
		this.buttonCollection1.AddHandler(new ImageToolbar.CopyReleaseHandler(this.CopyButton_MouseEnter));
		this.buttonCollection1.AddHandler(new ImageToolbar.CopyResetHandler(this.CopyButton_MouseLeave));
		this.buttonCollection1.AddHandler(new ImageToolbar.CopyLeaveHandler(this.CopyButton_MouseMove));
		this.buttonCollection1.AddHandler(new ImageToolbar.PreviewPressHandler(this.PreviewButton_MouseDown));
		this.buttonCollection1.AddHandler(new ImageToolbar.PreviewClickHandler(this.PreviewButton_MouseUp));
		this.buttonCollection1.AddHandler(new ImageToolbar.PreviewReleaseHandler(this.PreviewButton_MouseEnter));
		this.buttonCollection1.AddHandler(new ImageToolbar.PreviewResetHandler(this.PreviewButton_MouseLeave));
		this.buttonCollection1.AddHandler(new ImageToolbar.PreviewLeaveHandler(this.PreviewButton_MouseMove));
		this.buttonCollection1.AddHandler(new ImageToolbar.CollapsePressHandler(this.CollapseButton_MouseDown));
		this.buttonCollection1.AddHandler(new ImageToolbar.CollapseClickHandler(this.CollapseButton_MouseUp));
		this.buttonCollection1.AddHandler(new ImageToolbar.CollapseReleaseHandler(this.CollapseButton_MouseEnter));
		this.buttonCollection1.AddHandler(new ImageToolbar.CollapseResetHandler(this.CollapseButton_MouseLeave));
		this.buttonCollection1.AddHandler(new ImageToolbar.CollapseLeaveHandler(this.CollapseButton_MouseMove));
		this.mainMenuStrip1.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left);
		this.mainMenuStrip1.BackColor = Color.White;
		this.mainMenuStrip1.Location = new Point(3, 100);
		this.mainMenuStrip1.Margin = new Padding(5);
		this.mainMenuStrip1.Name = StringResources.Get(563527413);
		this.mainMenuStrip1.Size = new Size(200, 465);
		this.mainMenuStrip1.TabIndex = 6;
		this.panel1Desktop.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
		this.panel1Desktop.BackColor = Color.Transparent;
		this.panel1Desktop.Location = new Point(211, 103);
		this.panel1Desktop.Margin = new Padding(4);
		this.panel1Desktop.Name = StringResources.Get(563527396);
		this.panel1Desktop.Size = new Size(976, 598);
		this.panel1Desktop.TabIndex = 9;
		base.AutoScaleDimensions = new SizeF(8f, 16f);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.BackColor = SystemColors.Control;
		base.ClientSize = new Size(1189, 703);
		base.Controls.Add(this.panel1Desktop);
		base.Controls.Add(this.buttonCollection1);
		base.Controls.Add(this.mainMenuStrip1);
		base.Controls.Add(this.borderedPictureBox1);
		base.DoubleBuffered = true;
		base.Margin = new Padding(4);
		base.MinimizeBox = false;
		base.MinimumSize = new Size(1194, 734);
		base.Name = StringResources.Get(563527379);
		base.ShowInTaskbar = false;
		base.StartPosition = FormStartPosition.Manual;
		this.Text = StringResources.Get(563527372);
		base.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
		base.Load += new EventHandler(this.MainForm_Load);
		base.LocationChanged += new EventHandler(this.MainForm_LocationChanged);
		base.SizeChanged += new EventHandler(this.MainForm_SizeChanged);
		((ISupportInitialize) this.borderedPictureBox1).EndInit();
		base.ResumeLayout(false);
	}
}
