/*
 * Provides a small options panel where the user picks A4 or Letter and toggles a checkbox, both
 * read back through the two getters. InitializeComponentEx builds the controls in code and places
 * both radio buttons and the checkbox inside one anchored group panel. It also preselects A4 and
 * the checkbox, and wires the Load event that applies the stored background colour.
 */
using System;
using System.Windows.Forms;
using PdfSharp;

/// <summary>
/// Control mit den Seiteneinstellungen
/// </summary>
internal sealed class PageSizeOptionsControl : UserControl
{
    RadioButton rbtnA4;
    RadioButton rbtnLetter;
    CheckBox chkBox;
    GroupPanel gbFormat;
    private System.ComponentModel.IContainer components = null;

    public PageSizeOptionsControl()
    {
        InitializeComponentEx();
    }

    /// <summary>
    /// Seiteneinstellung
    /// </summary>
    /// <returns></returns>
    public PageSize GetPageSize()
    {
        // Both radio buttons share the group panel, so WinForms keeps at most one of them checked;
        // any state without A4 checked, including neither being checked, returns Letter.
        if (rbtnA4.Checked)
            return PageSize.A4;
        else
            return PageSize.Letter;
    }

    /// <summary>
    /// Zustand des Kontrollkaestchens
    /// </summary>
    /// <returns>true=angekreuzt</returns>
    public bool IsIncludeChecked()
    {
        // Starts checked, as set in InitializeComponentEx.
        return chkBox.Checked;
    }

    /// <summary>
    /// Hintergrundfarbe einstellen
    /// </summary>
    void p_Load(object sender, EventArgs e)
    {
        // Runs on the Load event, so the colour from application settings is applied when the
        // control loads rather than in the constructor.
        this.BackColor = Grafik.Properties.Settings.Default.BackColor;
    }

    /// <summary>
    /// Benutzte Resourcen bereinigen
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
        // Disposes the container only on an explicit Dispose call and only when it exists; the
        // base then releases the child controls.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    void InitializeComponentEx()
    {
        this.gbFormat = new GroupPanel();
        this.chkBox = new System.Windows.Forms.CheckBox();
        this.rbtnLetter = new System.Windows.Forms.RadioButton();
        this.rbtnA4 = new System.Windows.Forms.RadioButton();
        // Layout stays suspended for both the panel and the control while properties are set and
        // resumes at the end, so it is computed once.
        this.gbFormat.SuspendLayout();
        this.SuspendLayout();
        // 
        // gbFormat
        // 
        this.gbFormat.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
        | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
        // Anchored to all four sides, the panel grows and shrinks with the control.
        this.gbFormat.Controls.Add(this.chkBox);
        this.gbFormat.Controls.Add(this.rbtnLetter);
        this.gbFormat.Controls.Add(this.rbtnA4);
        this.gbFormat.SetBorderColor(System.Drawing.Color.White);
        this.gbFormat.Location = new System.Drawing.Point(3, 3);
        this.gbFormat.Name = "gbFormat";
        this.gbFormat.Size = new System.Drawing.Size(166, 75);
        this.gbFormat.TabIndex = 2;
        this.gbFormat.TabStop = false;
        this.gbFormat.Text = "Seite";
        // 
        // chkBox
        // 
        this.chkBox.AutoSize = true;
        this.chkBox.Checked = true;
        this.chkBox.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chkBox.Location = new System.Drawing.Point(70, 29);
        this.chkBox.Name = "chkBox";
        this.chkBox.Size = new System.Drawing.Size(94, 17);
        this.chkBox.TabIndex = 3;
        this.chkBox.Text = "Std/Min";
        this.chkBox.UseVisualStyleBackColor = true;
        // 
        // rbtnLetter
        // 
        this.rbtnLetter.AutoSize = true;
        this.rbtnLetter.Location = new System.Drawing.Point(16, 51);
        this.rbtnLetter.Name = "rbtnLetter";
        this.rbtnLetter.Size = new System.Drawing.Size(38, 17);
        this.rbtnLetter.TabIndex = 1;
        this.rbtnLetter.Text = "Letter";
        this.rbtnLetter.UseVisualStyleBackColor = true;
        // 
        // rbtnA4
        // 
        this.rbtnA4.AutoSize = true;
        // A4 starts checked, so GetPageSize returns A4 until the user picks Letter.
        this.rbtnA4.Checked = true;
        this.rbtnA4.Location = new System.Drawing.Point(16, 28);
        this.rbtnA4.Name = "rbtnA4";
        this.rbtnA4.Size = new System.Drawing.Size(38, 17);
        this.rbtnA4.TabIndex = 0;
        this.rbtnA4.TabStop = true;
        this.rbtnA4.Text = "DIN A4";
        this.rbtnA4.UseVisualStyleBackColor = true;
        // 
        // PageSizeOptionsControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.gbFormat);
        this.Name = "druckSettings";
        this.Size = new System.Drawing.Size(174, 81);
        // Hooks p_Load to Load; without this line the stored background colour would never be
        // applied.
        this.Load += new System.EventHandler(p_Load);
        this.gbFormat.ResumeLayout(false);
        this.gbFormat.PerformLayout();
        this.ResumeLayout(false);

    }
}
