/*
 * Pairs a Windows Forms synchronization context with a cancellation token, so both travel together
 * as one object.
 */
using System.Threading;
using System.Windows.Forms;

internal sealed class SyncState
{
	public System.Windows.Forms.WindowsFormsSynchronizationContext Context;

	public System.Threading.CancellationToken Token;

	public SyncState(System.Windows.Forms.WindowsFormsSynchronizationContext context, System.Threading.CancellationToken token)
	{
		this.Context = context;
		this.Token = token;
	}
}
