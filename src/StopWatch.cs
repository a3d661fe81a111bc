/*
 * Measures wall-clock time from DateTime.Now over one or more Start/Stop runs. Stop adds each
 * finished run to _elapsedMs, and ElapsedMs adds the live run while IsRunning, so GetTimeSpan and
 * FormatTimer include it too. Reset clears the total but leaves IsRunning as it is.
 */
using System;

namespace Halide {
    public class StopWatch {
        private double _elapsedMs;
        public DateTime StartDate { get; set; }
        public DateTime StopDate { get; set; }
        public bool IsRunning { get; set; }
        public int DecimalPlaces { get; set; }

        /// <summary>
        /// The live run is added before rounding, e.g. 1500 ms stored plus 250.4 ms live gives
        /// 1750.4 at three places.
        /// </summary>
        public double ElapsedMs => Math.Round(IsRunning ? _elapsedMs + TimeSpan.FromTicks(DateTime.Now.Ticks - StartDate.Ticks).TotalMilliseconds : _elapsedMs, DecimalPlaces);
        /// <summary>
        /// This divides the already rounded milliseconds and then rounds again to the same places.
        /// </summary>
        public double ElapsedSeconds => Math.Round(ElapsedMs / 1000d, DecimalPlaces);

        public StopWatch() {
            DecimalPlaces = 3;
            Reset();
        }

        public StopWatch(int decimalPlaces) {
            // Reset never touches DecimalPlaces, so the order of these two lines makes no
            // difference.
            Reset();
            DecimalPlaces = decimalPlaces;
        }

        public void Start() {
            StartDate = DateTime.Now;
            IsRunning = true;
        }

        public void Stop() {
            if (!IsRunning) {
                return;
            }
            IsRunning = false;
            StopDate = DateTime.Now;
            // Each Stop of a running watch adds its run to the total, so Start, Stop, Start, Stop sums both runs.
            _elapsedMs += TimeSpan.FromTicks(StopDate.Ticks - StartDate.Ticks).TotalMilliseconds;
        }

        public void Reset() {
            // A running watch counts its current run from this moment on.
            StartDate = DateTime.Now;
            StopDate = StartDate;
            _elapsedMs = 0;
        }

        public TimeSpan GetTimeSpan() => TimeSpan.FromMilliseconds(ElapsedMs);

        public string FormatTimer(string delimitter = " : ") {
            string result = "0s";
            TimeSpan timer = GetTimeSpan();
            
            if (timer.TotalSeconds > 0) {
                // Below 60 s only whole seconds are shown, cut off rather than rounded, so 59.9 s
                // gives 59s.
                result = ((int) timer.TotalSeconds).ToString() + "s";
                if (timer.TotalSeconds >= 60) {
                    result = timer.Minutes.ToString() + "m" + delimitter + timer.Seconds.ToString() + "s";
                    if (timer.Hours > 0) {
                        result = timer.Hours.ToString() + "h" + delimitter + timer.Minutes.ToString() + "m" + delimitter + timer.Seconds.ToString() + "s";
                    }
                    if (timer.Days > 0) {
                        // Once there is a day, every unit is listed, e.g. 90061 s gives 1d : 1h :
                        // 1m : 1s.
                        result = timer.Days.ToString() + "d" + delimitter + timer.Hours.ToString() + "h" + delimitter + timer.Minutes.ToString() + "m" + delimitter + timer.Seconds.ToString() + "s";
                    }
                }
            }

            return result;
        }
    }
}
