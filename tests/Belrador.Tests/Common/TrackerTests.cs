using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Belrador.Common.Collections;
using Belrador.Common.Utils;
using Xunit;

namespace Belrador.Tests.Common
{
    public class TrackerTests
    {
        [Fact]
        public void FixedConcurrentQueue_drops_the_oldest_items_beyond_its_size()
        {
            var queue = new FixedConcurrentQueue<int>(3);
            for (int i = 1; i <= 5; i++) { queue.Enqueue(i); }

            Assert.Equal(new[] { 3, 4, 5 }, queue.ToArray());
            Assert.True(queue.IsFull);

            queue.Clear();
            Assert.True(queue.IsEmpty);
        }

        [Fact]
        public void FixedConcurrentQueue_never_holds_more_than_its_size_under_concurrent_enqueues()
        {
            var queue = new FixedConcurrentQueue<int>(10);
            Parallel.For(0, 2000, i => queue.Enqueue(i));

            Assert.Equal(10, queue.Count);
        }

        /// <summary>
        /// Stable means the share of readings further than the variance from the oldest one is
        /// below the percentage.
        /// </summary>
        [Theory]
        [InlineData(new[] { 10.0, 10.1, 9.9, 10.0, 12.0 }, 0.5, 0.25, true)]
        [InlineData(new[] { 10.0, 10.1, 9.9, 12.0, 12.0 }, 0.5, 0.25, false)]
        [InlineData(new[] { 10.0, 10.5 }, 0.5, 0.1, true)]
        [InlineData(new double[0], 0.5, 1.0, false)]
        public void PressureTracker_is_stable_when_few_readings_stray_from_the_oldest(double[] readings, double variance, double percentage, bool expected)
        {
            var tracker = new PressureTracker(5);
            foreach (var reading in readings) { tracker.Enqueue(reading); }

            Assert.Equal(expected, tracker.IsStable(variance, percentage));
        }

        /// <summary>
        /// Each enqueue adds the flow over the readings held, (dP / atmosphere) * volume per minute;
        /// the rate reported is the mean of the rates held, 0 until a second reading gives one.
        /// </summary>
        [Fact]
        public void FlowRateTracker_reports_the_mean_flow_over_its_window()
        {
            const double volume = 6;
            const double atmosphere = 14.7;
            var tracker = new FlowRateTracker(2, volume, atmosphere);
            Assert.Equal(0, tracker.FlowRate);
            var items = new[] { new FlowRateItem(10.0) };
            tracker.Enqueue(items[0]);
            Assert.Equal(0, tracker.FlowRate);
            Thread.Sleep(50);
            items = items.Append(new FlowRateItem(11.0)).ToArray();
            tracker.Enqueue(items[1]);

            double Rate(FlowRateItem first, FlowRateItem last)
                => (last.Value - first.Value) / atmosphere * volume * (60 / (last.DT - first.DT).TotalSeconds);

            Assert.Equal(Rate(items[0], items[1]), tracker.FlowRate, 6);
            Thread.Sleep(50);
            items = items.Append(new FlowRateItem(12.5)).ToArray();
            tracker.Enqueue(items[2]);

            var expected = (Rate(items[0], items[1]) + Rate(items[1], items[2])) / 2;
            Assert.Equal(expected, tracker.FlowRate, 6);
            Assert.True(tracker.FlowRate > 0);
            Assert.Equal(new[] { items[1], items[2] }, tracker.ToArray());
        }

        /// <summary>
        /// A run is counted once in the total, however often the stopped watch is stopped again.
        /// </summary>
        [Fact]
        public void BelradorStopwatch_counts_a_run_once_when_stopped_twice()
        {
            var watch = new BelradorStopwatch();
            watch.Start();
            Thread.Sleep(50);
            watch.Stop();
            var total = watch.TotalElapsed;
            Thread.Sleep(50);
            watch.Stop();

            Assert.Equal(total, watch.TotalElapsed);
        }
    }
}
