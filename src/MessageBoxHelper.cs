using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Message box placed as its FormStartPosition says over its owner. Show and ShowMessage are one
/// method under the names the callers use; each returns the button pressed.
/// </summary>
internal static class MessageBoxHelper
{
    public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
    {
        return Show(null, FormStartPosition.CenterScreen, text, caption, buttons, icon);
    }

    public static DialogResult Show(Control owner, FormStartPosition position, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
    {
        using (Form box = new Form())
        {
            box.Text = caption;
            box.FormBorderStyle = FormBorderStyle.FixedDialog;
            box.MinimizeBox = false;
            box.MaximizeBox = false;
            box.ShowInTaskbar = false;
            box.StartPosition = owner == null ? FormStartPosition.CenterScreen : position;

            PictureBox picture = new PictureBox();
            picture.Image = GetIcon(icon).ToBitmap();
            picture.SetBounds(12, 12, 32, 32);

            Label label = new Label();
            label.Text = text;
            label.AutoSize = true;
            label.MaximumSize = new Size(420, 0);
            label.Location = new Point(56, 14);
            box.Controls.Add(picture);
            box.Controls.Add(label);
            Size textSize = label.GetPreferredSize(new Size(420, 0));

            DialogResult[] results = GetResults(buttons);
            int top = Math.Max(52, textSize.Height + 28);
            int width = Math.Max(textSize.Width + 80, results.Length * 86 + 24);
            for (int i = 0; i < results.Length; i++)
            {
                Button button = new Button();
                button.Text = results[i].ToString();
                button.DialogResult = results[i];
                button.SetBounds(width - (results.Length - i) * 86, top, 80, 26);
                box.Controls.Add(button);
                if (i == 0)
                    box.AcceptButton = button;
                if (results[i] == DialogResult.Cancel || results.Length == 1)
                    box.CancelButton = button;
            }
            box.ClientSize = new Size(width + 6, top + 38);

            Form ownerForm = owner == null ? null : owner.FindForm();
            if (ownerForm != null && ownerForm.IsHandleCreated && ownerForm.Visible)
                return box.ShowDialog(ownerForm);
            return box.ShowDialog();
        }
    }

    public static DialogResult ShowMessage(Control owner, FormStartPosition position, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
    {
        return Show(owner, position, text, caption, buttons, icon);
    }

    private static DialogResult[] GetResults(MessageBoxButtons buttons)
    {
        switch (buttons)
        {
            case MessageBoxButtons.OKCancel:
                return new DialogResult[] { DialogResult.OK, DialogResult.Cancel };
            case MessageBoxButtons.YesNo:
                return new DialogResult[] { DialogResult.Yes, DialogResult.No };
            case MessageBoxButtons.YesNoCancel:
                return new DialogResult[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
            case MessageBoxButtons.AbortRetryIgnore:
                return new DialogResult[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
            default:
                return new DialogResult[] { DialogResult.OK };
        }
    }

    private static Icon GetIcon(MessageBoxIcon icon)
    {
        switch (icon)
        {
            case MessageBoxIcon.Error:
                return SystemIcons.Error;
            case MessageBoxIcon.Warning:
                return SystemIcons.Warning;
            case MessageBoxIcon.Question:
                return SystemIcons.Question;
            default:
                return SystemIcons.Information;
        }
    }
}
