using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Grafik;

/// <summary>
/// About the program: its name, version and copyright as the assembly states them.
/// </summary>
internal sealed class ProgramInfoDialog : Form
{
    private Label infoLabel = new Label();

    public ProgramInfoDialog()
    {
        Assembly assembly = typeof(ProgramInfoDialog).Assembly;
        AssemblyCopyrightAttribute copyright = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyCopyrightAttribute));
        Text = "O programie";
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = MinimizeBox = ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        ClientSize = new Size(308, 162);
        infoLabel.Text = assembly.GetName().Name + Environment.NewLine + "Wersja " + assembly.GetName().Version
            + (copyright == null ? string.Empty : Environment.NewLine + copyright.Copyright);
        infoLabel.SetBounds(12, 12, 284, 96);
        Button okButton = new Button();
        okButton.Text = "OK";
        okButton.DialogResult = DialogResult.OK;
        okButton.SetBounds(209, 120, 86, 30);
        Controls.AddRange(new Control[] { infoLabel, okButton });
        AcceptButton = okButton;
        CancelButton = okButton;
        Load += OnFormLoad;
    }

    private void OnFormLoad(object sender, EventArgs e)
    {
        Icon = UiResources.IconResource04();
        BackColor = Grafik.Properties.Settings.Default.BackColor;
    }
}
