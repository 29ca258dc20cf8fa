/*
 * A fixed-border options dialog with two radio-button groups, OK and Cancel buttons, and a button
 * that opens a text preview window. The caller shows it, then reads the choice through
 * GetSelectedMode. On Load, back colors are replaced with values from the saved settings. The
 * preview window is non-modal and is tracked in one field, so that only one copy is open at a
 * time.
 */
using Grafik;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class GraphicsOptionsDialog : Form
{

	#region Fields...

	/// <summary>
	/// Holds the open preview window, or null when none is open. It is reset in forge_FormClosed,
	/// so button3 opens a new preview only after the last one has closed.
	/// </summary>
	private PreviewForm forge;
	private IContainer components = null;

	private Panel panel1;
	protected Label titleLabel;
	private Button button1;
	private Button button2;
	internal System.Windows.Forms.RadioButton rightFirstRadio;
	private System.Windows.Forms.RadioButton leftFirstRadio;
	private Button button3;
	private GroupPanel groupBox1;
	private RadioButton alternateRadio;
	private RadioButton defaultRadio;
	private GroupPanel groupBox2;
	#endregion

	#region Constructor

	public GraphicsOptionsDialog()
	{
		this.InitializeComponent();
	}

	#endregion

	#region: Methods...

	/// <summary>
	/// Reads only the alternateRadio/defaultRadio pair: Hours when alternateRadio is checked,
	/// otherwise Seconds. defaultRadio starts checked, so an untouched dialog gives Seconds.
	/// </summary>
	public Department GetSelectedMode()
	{
		if (this.alternateRadio.Checked)
		{
			return Department.Hours;
		}
		else
		{
			return Department.Seconds;
		}
	}

	/// <summary>
	/// Wired to Load, so it runs after InitializeComponent and overrides the designer's Control and
	/// Window back colors.
	/// </summary>
	protected void ApplyColorSettings(object sender, System.EventArgs e)
	{
		this.BackColor = Grafik.Properties.Settings.Default.BackColor;

		panel1.BackColor = Grafik.Properties.Settings.Default.BackColorControl;
	}

	private void button3_Click(object sender, EventArgs e)
	{
		if (this.forge == null)
		{
			this.forge = new PreviewForm(this.Text, UiResources.TextResource29(), new Size(410, 240), PreviewForm.PreviewMode.Text);
			this.forge.FormClosed += new FormClosedEventHandler(forge_FormClosed);
			this.forge.Show(this);
		}
	}

	private void forge_FormClosed(object sender, FormClosedEventArgs e)
	{
		this.forge = null;
	}

	#region Windows Form Designer generated code

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.panel1 = new System.Windows.Forms.Panel();
		this.titleLabel = new System.Windows.Forms.Label();
		this.button1 = new System.Windows.Forms.Button();
		this.button2 = new System.Windows.Forms.Button();
		this.button3 = new System.Windows.Forms.Button();
		this.groupBox2 = new GroupPanel();
		this.rightFirstRadio = new System.Windows.Forms.RadioButton();
		this.leftFirstRadio = new System.Windows.Forms.RadioButton();
		this.groupBox1 = new GroupPanel();
		this.alternateRadio = new System.Windows.Forms.RadioButton();
		this.defaultRadio = new System.Windows.Forms.RadioButton();
		this.panel1.SuspendLayout();
		this.groupBox2.SuspendLayout();
		this.groupBox1.SuspendLayout();
		this.SuspendLayout();
		// 
		// panel1
		// 
		this.panel1.BackColor = System.Drawing.SystemColors.Window;
		this.panel1.Controls.Add(this.titleLabel);
		this.panel1.Location = new System.Drawing.Point(0, 0);
		this.panel1.Name = StringResources.esp(563413158);
		this.panel1.Size = new System.Drawing.Size(395, 60);
		this.panel1.TabIndex = 0;
		// 
		// titleLabel
		// 
		this.titleLabel.AutoSize = true;
		this.titleLabel.Font = new System.Drawing.Font(StringResources.esp(563569743), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
		this.titleLabel.Location = new System.Drawing.Point(12, 9);
		this.titleLabel.Name = StringResources.esp(563413143);
		this.titleLabel.Size = new System.Drawing.Size(206, 16);
		this.titleLabel.TabIndex = 0;
		this.titleLabel.Text = StringResources.esp(563413124);
		// 
		// button1
		// 
		this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.button1.Location = new System.Drawing.Point(226, 206);
		this.button1.Name = StringResources.esp(563413069);
		this.button1.Size = new System.Drawing.Size(75, 25);
		this.button1.TabIndex = 3;
		this.button1.Text = StringResources.esp(563570978);
		this.button1.UseVisualStyleBackColor = true;
		// 
		// button2
		// 
		this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.button2.Location = new System.Drawing.Point(307, 206);
		this.button2.Name = StringResources.esp(563570589);
		this.button2.Size = new System.Drawing.Size(75, 25);
		this.button2.TabIndex = 4;
		this.button2.Text = StringResources.esp(563570573);
		this.button2.UseVisualStyleBackColor = true;
		// 
		// button3
		// 
		this.button3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.button3.Location = new System.Drawing.Point(12, 198);
		this.button3.Name = StringResources.esp(563570638);
		this.button3.Size = new System.Drawing.Size(40, 35);
		this.button3.TabIndex = 14;
		this.button3.Text = StringResources.esp(563570608);
		this.button3.UseVisualStyleBackColor = true;
		this.button3.Click += new System.EventHandler(this.button3_Click);
		// 
		// groupBox2
		// 
		this.groupBox2.Controls.Add(this.rightFirstRadio);
		this.groupBox2.Controls.Add(this.leftFirstRadio);
		this.groupBox2.SetBorderColor(System.Drawing.Color.White);
		this.groupBox2.Location = new System.Drawing.Point(215, 77);
		this.groupBox2.Name = StringResources.esp(563413041);
		this.groupBox2.Size = new System.Drawing.Size(158, 74);
		this.groupBox2.TabIndex = 16;
		this.groupBox2.TabStop = false;
		this.groupBox2.Text = StringResources.esp(563413033);
		// 
		// rightFirstRadio
		// 
		this.rightFirstRadio.AutoSize = true;
		this.rightFirstRadio.Checked = true;
		this.rightFirstRadio.Location = new System.Drawing.Point(15, 44);
		this.rightFirstRadio.Name = StringResources.esp(563413001);
		this.rightFirstRadio.Size = new System.Drawing.Size(93, 17);
		this.rightFirstRadio.TabIndex = 2;
		this.rightFirstRadio.TabStop = true;
		this.rightFirstRadio.Text = StringResources.esp(563413497);
		this.rightFirstRadio.UseVisualStyleBackColor = true;
		// 
		// leftFirstRadio
		// 
		this.leftFirstRadio.AutoSize = true;
		this.leftFirstRadio.Location = new System.Drawing.Point(15, 21);
		this.leftFirstRadio.Name = StringResources.esp(563413461);
		this.leftFirstRadio.Size = new System.Drawing.Size(59, 17);
		this.leftFirstRadio.TabIndex = 1;
		this.leftFirstRadio.Text = StringResources.esp(563413452);
		this.leftFirstRadio.UseVisualStyleBackColor = true;
		// 
		// groupBox1
		// 
		this.groupBox1.Controls.Add(this.alternateRadio);
		this.groupBox1.Controls.Add(this.defaultRadio);
		this.groupBox1.SetBorderColor(System.Drawing.Color.White);
		this.groupBox1.Location = new System.Drawing.Point(20, 77);
		this.groupBox1.Name = StringResources.esp(563413415);
		this.groupBox1.Size = new System.Drawing.Size(158, 74);
		this.groupBox1.TabIndex = 15;
		this.groupBox1.TabStop = false;
		this.groupBox1.Text = StringResources.esp(563413393);
		// 
		// alternateRadio
		// 
		this.alternateRadio.AutoSize = true;
		this.alternateRadio.Location = new System.Drawing.Point(22, 42);
		this.alternateRadio.Name = StringResources.esp(563413367);
		this.alternateRadio.Size = new System.Drawing.Size(95, 17);
		this.alternateRadio.TabIndex = 1;
		this.alternateRadio.Text = StringResources.esp(563413358);
		this.alternateRadio.UseVisualStyleBackColor = true;
		// 
		// defaultRadio
		// 
		this.defaultRadio.AutoSize = true;
		this.defaultRadio.Checked = true;
		this.defaultRadio.Location = new System.Drawing.Point(22, 19);
		this.defaultRadio.Name = StringResources.esp(563413323);
		this.defaultRadio.Size = new System.Drawing.Size(82, 17);
		this.defaultRadio.TabIndex = 0;
		this.defaultRadio.TabStop = true;
		this.defaultRadio.Text = StringResources.esp(563413284);
		this.defaultRadio.UseVisualStyleBackColor = true;
		// 
		// GraphicsOptionsDialog
		// 
		this.AcceptButton = this.button1;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = this.button2;
		this.ClientSize = new System.Drawing.Size(394, 245);
		this.Controls.Add(this.groupBox2);
		this.Controls.Add(this.groupBox1);
		this.Controls.Add(this.button3);
		this.Controls.Add(this.button2);
		this.Controls.Add(this.button1);
		this.Controls.Add(this.panel1);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = StringResources.esp(563413265);
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = StringResources.esp(563431993);
		this.Load += new System.EventHandler(this.ApplyColorSettings);
		this.panel1.ResumeLayout(false);
		this.panel1.PerformLayout();
		this.groupBox2.ResumeLayout(false);
		this.groupBox2.PerformLayout();
		this.groupBox1.ResumeLayout(false);
		this.groupBox1.PerformLayout();
		this.ResumeLayout(false);

	}

	#endregion

	#endregion
}
