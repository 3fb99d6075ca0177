// UpdateStat.CheckShouldCheckUpdate: whether an update check is due for each interval.
using System;
using FSLib.Windows.Studio;
using Xunit;

namespace FSLib.Windows.Tests
{
    /// <summary>
    /// Each case builds a fresh UpdateStat, so the only recorded check time is the one a test sets.
    /// </summary>
    public class UpdateStatTests
    {
        [Fact]
        public void DailyCheckIsDueUntilOneIsRecorded()
        {
            UpdateStat stat = new UpdateStat { UpdateInterval = UpdateInterval.EveryDay };
            // With no check recorded yet, a daily check is due; recording the current time makes
            // it not due.
            Assert.True(stat.CheckShouldCheckUpdate());

            stat.SetLastCheckUpdateTimeToCurrent();
            Assert.False(stat.CheckShouldCheckUpdate());
        }

        [Fact]
        public void EachIntervalMeasuresFromTheRecordedCheck()
        {
            // A null age leaves LastCheckUpdateTime as UpdateStat sets it. Never is not due, and
            // OnStartup is due even 0 hours after a check. EveryDay is due at 25 hours, and
            // EveryWeek is not due at 48 hours but is due at 8 * 24 = 192.
            Assert.False(IsDue(UpdateInterval.Never, null));
            Assert.True(IsDue(UpdateInterval.OnStartup, 0));
            Assert.True(IsDue(UpdateInterval.EveryDay, 25));
            Assert.False(IsDue(UpdateInterval.EveryWeek, 48));
            Assert.True(IsDue(UpdateInterval.EveryWeek, 8 * 24));
        }

        private static bool IsDue(UpdateInterval interval, int? hoursAgo)
        {
            UpdateStat stat = new UpdateStat { UpdateInterval = interval };
            // The check time is set back from the local clock by the given number of hours.
            if (hoursAgo.HasValue) stat.LastCheckUpdateTime = DateTime.Now.AddHours(-hoursAgo.Value);
            return stat.CheckShouldCheckUpdate();
        }
    }
}
