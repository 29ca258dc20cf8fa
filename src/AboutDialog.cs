using System;
using System.Drawing;
using System.Windows.Forms;
using Grafik;

/// <summary>
/// The information box shown from the Help menu and once at start for the special licence token.
/// </summary>
sealed class AboutDialog : Form
{
    private Button okButton;

    public AboutDialog()
    {
        this.okButton = new Button();
        this.okButton.DialogResult = DialogResult.OK;
        this.okButton.Location = new Point(209, 120);
        this.okButton.Size = new Size(86, 30);
        this.okButton.Text = "OK";
        // Enter and Esc both press the same OK button, so the dialog always closes with
        // DialogResult.OK.
        this.AcceptButton = this.okButton;
        this.CancelButton = this.okButton;
        this.ClientSize = new Size(308, 162);
        this.Controls.Add(this.okButton);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Load += new EventHandler(OnFormLoad);
    }

    private void OnFormLoad(object a, EventArgs e)
    {
        // Icon and colour are applied on Load, so the colour comes from the settings as they are
        // when the dialog is shown, not when it is built.
        this.Icon = UiResources.IconResource04();
        BackColor = Grafik.Properties.Settings.Default.BackColor;
    }
}
