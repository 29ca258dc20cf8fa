using System;
using Xunit;

public class RangeTests
{
    [Fact]
    public void DateRangeWithoutEndSpansOneDay()
    {
        DateTime start = new DateTime(2024, 3, 30, 6, 0, 0);
        DateRange range = new DateRange(start);
        Assert.Equal(start, range.GetStart());
        // A range given only a start ends one day later: 2024-03-30 06:00 ends at 2024-03-31
        // 06:00.
        Assert.Equal(new DateTime(2024, 3, 31, 6, 0, 0), range.GetEnd());
    }

    [Fact]
    public void IntRangeAcceptsEqualBoundsAndRejectsReversedOnes()
    {
        IntRange one = new IntRange(5, 5);
        Assert.Equal(5, one.Minimum);
        Assert.Equal(5, one.Maximum);
        // Equal bounds form a valid one-value range. A minimum above the maximum throws.
        // Assert.Throws matches the exact type, so it must be a plain Exception.
        Assert.Throws<Exception>(() => new IntRange(6, 5));
    }
}

public class TimeTests
{
    [Fact]
    public void BreakdownWorksOutRatiosOfItsTotals()
    {
        TimeBreakdown b = new TimeBreakdown(1, TimeSpan.FromHours(84), TimeSpan.FromHours(120),
            TimeSpan.FromHours(168), TimeSpan.FromHours(160), TimeSpan.FromHours(-4));
        // From the test's figures, 0.5 is 84 h of 168 h and 0.75 is 120 h of 160 h.
        Assert.Equal(0.5, b.ActualRatio, 6);
        Assert.Equal(0.75, b.PlannedRatio, 6);
        // All-zero totals yield NaN rather than an exception.
        Assert.True(double.IsNaN(new TimeBreakdown(0, TimeSpan.Zero, TimeSpan.Zero, TimeSpan.Zero, TimeSpan.Zero, TimeSpan.Zero).ActualRatio));
    }

    [Fact]
    public void DurationFormatterWritesHoursAndMinutes()
    {
        DurationFormatter f = new DurationFormatter();
        // Hours run past 24 instead of wrapping into days: 1 day 2 h 30 min prints as 26:30.
        Assert.Equal("26:30", f.FormatSignedDuration(new TimeSpan(1, 2, 30, 0)));
        Assert.Equal("-07:05", f.FormatSignedDuration(-new TimeSpan(7, 5, 0)));
        Assert.Equal("00:00", f.FormatSignedDuration(TimeSpan.Zero));
        Assert.Equal("-1.50", f.FormatNumber(-1.5));
    }

    [Fact]
    public void TimeEntryListIsOneBasedAndTotalsPositiveShifts()
    {
        TimeEntryList list = new TimeEntryList(3);
        list.SetShift(new Shift2("D", TimeSpan.FromHours(7.5)), 1);
        list.SetShift(new Shift2("N", TimeSpan.FromHours(-2)), 2);
        // Position 4 lies beyond a three-entry list. It is accepted without an exception.
        list.SetShift(new Shift2("X", TimeSpan.FromHours(9)), 4);
        list.SetShift(new Shift2("E", TimeSpan.FromHours(4)), 3);
        Assert.Equal("D", list.GetShifts()[0].GetText());
        // Positions are 1-based, so position 1 is index 0. Only positive lengths are summed: 7.5 +
        // 4 = 11.5 h. The -2 h shift and the one at position 4 add nothing.
        Assert.Equal(TimeFormatter.Format(TimeSpan.FromHours(11.5)), list.GetTotalDuration());
        Assert.Throws<IndexOutOfRangeException>(() => new TimeEntryList(0));
    }
}

public class CounterTests
{
    [Fact]
    public void ProgressCounterHandsOutWholeStepsAndKeepsTheFraction()
    {
        ProgressCounter p = new ProgressCounter(11, 4);
        p.AdvanceByStep();
        // 11 over 4 is 2.75 per step: 2 whole steps are handed out and 0.75 is kept. Adding 0.5
        // makes 1.25, so 1 step goes out and 0.25 stays.
        Assert.Equal(2, p.TakeWholeSteps());
        p.Advance(0.5f);
        Assert.Equal(1, p.TakeWholeSteps());
        Assert.Equal(0, p.TakeWholeSteps());
        // The empty take is not counted as an update.
        Assert.Equal(2, p.GetUpdateCount());
    }

    [Fact]
    public void CounterInstancesShareOneCount()
    {
        Counter a = new Counter();
        Counter b = new Counter();
        int before = a.GetCount();
        a.Increment();
        b.Increment();
        b.Decrement();
        // The count is shared by all instances, so it is compared with the value read before
        // rather than with zero.
        Assert.Equal(before + 1, b.GetCount());
    }
}
