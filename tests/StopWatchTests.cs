/*
 * Checks StopWatch with xUnit without waiting in real time. Each test starts the watch, moves its
 * public StartDate back by a known span, then stops it, so a reading holds that span plus the
 * short real time between calls. For this reason the assertions use lower bounds or ranges rather
 * than exact values.
 */
using System;
using Xunit;

namespace Halide.Tests {
    public class StopWatchTests {
        // Gives the watch one run of a known span by moving StartDate back between Start and Stop.
        private static StopWatch Timed(StopWatch watch, double seconds) {
            watch.Start();
            watch.StartDate = watch.StartDate.AddSeconds(-seconds);
            watch.Stop();
            return watch;
        }

        [Fact]
        public void RunsAddUpAndARunningWatchCountsItsLiveSpan() {
            StopWatch watch = Timed(Timed(new StopWatch(), 1.5), 0.5);
            // The 1.5 s and 0.5 s runs add up, so the total is at least 2000 ms.
            Assert.True(watch.ElapsedMs >= 2000);
            watch.Start();
            watch.StartDate = watch.StartDate.AddSeconds(-1);
            // A running watch adds its live 1 s span to the stored 2 s.
            Assert.True(watch.ElapsedSeconds >= 3);
            watch.Stop();
            Assert.False(watch.IsRunning);
            Assert.True(watch.ElapsedSeconds >= 3);
            double total = watch.ElapsedMs;
            // Calling Stop on a watch that is already stopped leaves the total unchanged.
            watch.Stop();
            Assert.Equal(total, watch.ElapsedMs);
        }

        [Fact]
        public void DecimalPlacesRoundBothReadings() {
            // With one decimal place, 1.16 s rounds to 1.2.
            StopWatch given = Timed(new StopWatch(1), 1.16);
            Assert.Equal(1.2, given.ElapsedSeconds);
            Assert.Equal(Math.Round(given.ElapsedMs, 1), given.ElapsedMs);
            StopWatch byDefault = Timed(new StopWatch(), 1.2);
            Assert.Equal(Math.Round(byDefault.ElapsedMs, 3), byDefault.ElapsedMs);
            Assert.Equal(Math.Round(byDefault.ElapsedSeconds, 3), byDefault.ElapsedSeconds);
            // Three places are kept by default, so 1.2 s keeps its fraction.
            Assert.NotEqual(Math.Round(byDefault.ElapsedSeconds), byDefault.ElapsedSeconds);
        }

        [Fact]
        public void ResetClearsTheTotalAndLeavesIsRunning() {
            StopWatch watch = Timed(new StopWatch(), 5);
            watch.Reset();
            Assert.False(watch.IsRunning);
            Assert.Equal(0, watch.ElapsedMs);
            watch.Start();
            watch.StartDate = watch.StartDate.AddSeconds(-5);
            // Reset while running drops the 5 s span but keeps IsRunning true.
            watch.Reset();
            Assert.True(watch.IsRunning);
            Assert.InRange(watch.ElapsedMs, 0, 4999);
        }

        [Fact]
        public void NothingTimedFormatsAsZeroSeconds() {
            StopWatch watch = new StopWatch();
            Assert.Equal(TimeSpan.Zero, watch.GetTimeSpan());
            Assert.Equal("0s", watch.FormatTimer());
        }

        [Theory]
        [InlineData(59.5, " : ", "59s")]
        [InlineData(60.5, " : ", "1m : 0s")]
        [InlineData(3725.5, "|", "1h|2m|5s")]
        [InlineData(90000.5, ", ", "1d, 1h, 0m, 0s")]
        public void FormatTimerTruncatesToWholeSecondsInEachForm(double seconds, string delimitter, string expected) {
            StopWatch watch = Timed(new StopWatch(), seconds);
            // The extra half second shows that the output is truncated: 3725.5 s prints 1h|2m|5s,
            // and leading zero units are dropped, so 59.5 s prints 59s.
            Assert.True(watch.GetTimeSpan().TotalSeconds >= seconds);
            Assert.Equal(expected, watch.FormatTimer(delimitter));
        }
    }
}
