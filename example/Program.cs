using System;
using System.Threading;
using Halide;

// Times two runs of 600 ms each and prints the total.
StopWatch watch = new StopWatch();
for (int run = 0; run < 2; run++) {
    watch.Start();
    Thread.Sleep(600);
    watch.Stop();
}
Console.WriteLine($"ElapsedMs: {watch.ElapsedMs}");
Console.WriteLine($"ElapsedSeconds: {watch.ElapsedSeconds}");
Console.WriteLine($"FormatTimer: {watch.FormatTimer()}");
