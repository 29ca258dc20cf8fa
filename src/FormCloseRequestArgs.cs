/*
 * Only passes close reason and cancel flag to FormClosingEventArgs.
 */
using System.Windows.Forms;

sealed class FormCloseRequestArgs : FormClosingEventArgs
{
    public FormCloseRequestArgs(CloseReason closeReason, bool cancelFlag) : base(closeReason, cancelFlag)
    {
    }
}
