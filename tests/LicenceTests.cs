using System;
using SyvoRix.CodeSMART;
using Xunit;

public class LicenceTests
{
    [Fact]
    public void KeyParserRefusesTextWithoutThePrefixOrOfTheWrongLength()
    {
        string base64 = Convert.ToBase64String(new byte[96]);
        Assert.Null(new SerialKeyParser().ParseKey(base64));
        Assert.Null(new SerialKeyParser().ParseKey("#$a" + base64));
        // Whole cipher blocks that decrypt to fewer than 96 characters give no key.
        Assert.Null(new SerialKeyParser().ParseKey("#$x" + Convert.ToBase64String(new byte[32])));
    }

    [Fact]
    public void UsageDayCounterCountsDaysFromTheStoredFirstUse()
    {
        long saved = Settings.Default.FirstUseTicks;
        try
        {
            Settings.Default.FirstUseTicks = DateTime.Today.AddDays(-12).Ticks;
            Assert.Equal(12, UsageDayCounter.GetDayCount());

            // A first use later than today (clock set back) gives a negative count.
            Settings.Default.FirstUseTicks = DateTime.Today.AddDays(3).AddHours(5).Ticks;
            Assert.Equal(-3, UsageDayCounter.GetDayCount());
        }
        finally
        {
            Settings.Default.FirstUseTicks = saved;
        }
    }

    [Fact]
    public void TrialPeriodCheckAnswersFalseWithoutACoreAssembly()
    {
        Assert.False(TrialPeriodCheck.IsWithinTrialPeriod());
    }
}
