/*
 * Immutable key of a code, year and month; all three fields are readonly and set only in the
 * constructor.
 */
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Grafik;
using Microsoft.Win32;

internal sealed class RecordKey
{
	public readonly string Code;

	public readonly ushort Year;

	public readonly byte Month;

	public RecordKey(string code, ushort year, byte month)
	{
		this.Code = code;
		this.Year = year;
		this.Month = month;
	}
}
