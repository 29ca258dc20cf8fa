/*
 * Declares the three callback signatures stored in the form's handler fields.
 */
using System.Windows.Forms;

internal sealed partial class MainForm5 : Form
{
	public delegate void ResetHandler();
	public delegate void CompletedHandler();
	public delegate void ValueChangedHandler(MainForm5 sender, int value);
}
