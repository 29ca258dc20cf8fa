/*
 * Read-only pair of a sender entry and an address, set once in the constructor and read back
 * through two getters.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Web.Security;
using Grafik;
using Grafik.DSGrafikTableAdapters;

internal sealed class LookupResult
	{
		private SenderEntry senderEntry;
		private string address;

		public LookupResult(SenderEntry entry, string entryAddress)
		{
			senderEntry = entry;
			address = entryAddress;
		}

		public SenderEntry GetSenderEntry()
		{
			return senderEntry;
		}

		public string GetAddress()
		{
			return address;
		}
	}
