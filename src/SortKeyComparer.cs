using System.Collections;
using System.Collections.Generic;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Grafik;
using Microsoft.Win32;

/// <summary>
/// Orders EntryRecord values by SortKey, ascending. Both arguments must be EntryRecord, or the cast
/// throws.
/// </summary>
internal sealed class SortKeyComparer : IComparer
{
	public SortKeyComparer()
	{
	}

	int IComparer.Compare(object x, object y)
	{
		var left = (EntryRecord)x;
		var right = (EntryRecord)y;
		if (left.SortKey < right.SortKey)
		{
			return -1;
		}

		if (left.SortKey > right.SortKey)
		{
			return 1;
		}

		return 0;
	}
}
