/*
 * Holds one category's actual and planned time, with two ratios computed once in the constructor.
 * The fields are public and mutable, so the ratios do not follow later changes.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Grafik;
using Microsoft.Win32;

internal struct TimeBreakdown
{
	public byte Category;

	public TimeSpan Actual;

	public TimeSpan Planned;

	public TimeSpan PlannedTotal;

	private TimeSpan referenceTotal;

	public double ActualRatio;

	public double PlannedRatio;

	public TimeSpan Balance;

	public TimeBreakdown(byte category, TimeSpan actual, TimeSpan planned, TimeSpan plannedTotal, TimeSpan referenceTotal, TimeSpan balance)
	{
		this.Category = category;
		this.Actual = actual;
		this.Planned = planned;
		this.PlannedTotal = plannedTotal;
		this.referenceTotal = referenceTotal;
		// Doubles divide without throwing, so a zero total gives infinity or NaN. For example, 30
		// hours actual against 120 hours planned total gives 0.25.
		this.ActualRatio = (double)this.Actual.Ticks / (double)this.PlannedTotal.Ticks;
		this.PlannedRatio = (double)this.Planned.Ticks / (double)this.referenceTotal.Ticks;
		this.Balance = balance;
	}
}
