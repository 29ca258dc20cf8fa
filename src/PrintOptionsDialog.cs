/*
 * A small fixed-size dialog for picking A4 or A3 and setting one checkbox. Its button carries
 * DialogResult.OK and is the accept button. GetPageSize and IsColorEnabled turn the current
 * control states into a PdfSharp page size and a flag.
 */
using System;
using System.Windows.Forms;
using PdfSharp;

public sealed class PrintOptionsDialog : Form
{
    private System.ComponentModel.IContainer components;
    private Button button1;
    private GroupPanel groupBox2;
    private RadioButton rbabgleichmitmax;
    private RadioButton rbsaldostunden;
    private CheckBox cbschichtrucksichtigen;

    public PrintOptionsDialog()
    {
        InitializeComponent();
    }

    public PdfSharp.PageSize GetPageSize()
    {
        // Only the A4 radio button is tested, so any other state, including neither button
        // checked, yields A3.
        if (rbabgleichmitmax.Checked)
            return PageSize.A4;
        return PageSize.A3;
    }

    public bool IsColorEnabled()
    {
        return cbschichtrucksichtigen.Checked;
    }

    private void PrintOptionsDialog_Load(object sender, EventArgs e)
    {
        this.BackColor = Grafik.Properties.Settings.Default.BackColor;
    }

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
        this.button1 = new System.Windows.Forms.Button();
        this.groupBox2 = new GroupPanel();
        this.cbschichtrucksichtigen = new System.Windows.Forms.CheckBox();
        this.rbsaldostunden = new System.Windows.Forms.RadioButton();
        this.rbabgleichmitmax = new System.Windows.Forms.RadioButton();
        this.groupBox2.SuspendLayout();
        this.SuspendLayout();
        // 
        // button1
        // 
        this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.button1.Location = new System.Drawing.Point(179, 62);
        this.button1.Name = "button1";
        this.button1.Size = new System.Drawing.Size(75, 23);
        this.button1.TabIndex = 2;
        this.button1.Text = "Drucken";
        this.button1.UseVisualStyleBackColor = true;
        // 
        // groupBox2
        // 
        this.groupBox2.Controls.Add(this.cbschichtrucksichtigen);
        this.groupBox2.Controls.Add(this.rbsaldostunden);
        this.groupBox2.Controls.Add(this.button1);
        this.groupBox2.Controls.Add(this.rbabgleichmitmax);
        this.groupBox2.SetBorderColor(System.Drawing.Color.White);
        this.groupBox2.Location = new System.Drawing.Point(12, 12);
        this.groupBox2.Name = "groupBox2";
        this.groupBox2.Size = new System.Drawing.Size(260, 91);
        this.groupBox2.TabIndex = 1;
        this.groupBox2.TabStop = false;
        this.groupBox2.Text = "Seitenformat";
        // 
        // cbschichtrucksichtigen
        // 
        this.cbschichtrucksichtigen.AutoSize = true;
        this.cbschichtrucksichtigen.Checked = true;
        this.cbschichtrucksichtigen.CheckState = System.Windows.Forms.CheckState.Checked;
        this.cbschichtrucksichtigen.Location = new System.Drawing.Point(70, 29);
        this.cbschichtrucksichtigen.Name = "cbschichtrucksichtigen";
        this.cbschichtrucksichtigen.Size = new System.Drawing.Size(94, 17);
        this.cbschichtrucksichtigen.TabIndex = 3;
        this.cbschichtrucksichtigen.Text = "Schichten berücksichtigen?";
        this.cbschichtrucksichtigen.UseVisualStyleBackColor = true;
        // 
        // rbsaldostunden
        // 
        this.rbsaldostunden.AutoSize = true;
        this.rbsaldostunden.Location = new System.Drawing.Point(16, 51);
        this.rbsaldostunden.Name = "rbsaldostunden";
        this.rbsaldostunden.Size = new System.Drawing.Size(38, 17);
        this.rbsaldostunden.TabIndex = 1;
        this.rbsaldostunden.Text = "A3";
        this.rbsaldostunden.UseVisualStyleBackColor = true;
        // 
        // rbabgleichmitmax
        // 
        this.rbabgleichmitmax.AutoSize = true;
        this.rbabgleichmitmax.Checked = true;
        this.rbabgleichmitmax.Location = new System.Drawing.Point(16, 28);
        this.rbabgleichmitmax.Name = "rbabgleichmitmax";
        this.rbabgleichmitmax.Size = new System.Drawing.Size(38, 17);
        this.rbabgleichmitmax.TabIndex = 0;
        this.rbabgleichmitmax.TabStop = true;
        this.rbabgleichmitmax.Text = "A4";
        this.rbabgleichmitmax.UseVisualStyleBackColor = true;
        // 
        // PrintOptionsDialog
        // 
        this.AcceptButton = this.button1;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(284, 116);
        this.Controls.Add(this.groupBox2);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
        this.Name = "Op";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Optionen";
        this.Load += new System.EventHandler(this.PrintOptionsDialog_Load);
        this.groupBox2.ResumeLayout(false);
        this.groupBox2.PerformLayout();
        this.ResumeLayout(false);
    }
}
