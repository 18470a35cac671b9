/*
 * Checks the simple statistics, which report count, mean, sample variance, SD, SEM, extremes and
 * quartiles of added doubles, and the frequency statistics, which count strings. The tests cover
 * NaN below each statistic's minimum count, NaN inputs, counted adds, removal, re-sorting after a
 * later add, and Initialize.
 */
namespace Melbelor.ZAF.Base.Service.Tests {
    using System;
    using Xunit;

    public class StatisticsTests {
        private static NZCBaseSSimpleStatistics Of(params double[] values) {
            NZCBaseSSimpleStatistics statistics = new NZCBaseSSimpleStatistics();
            foreach (double dValue in values) {
                statistics.Add(dValue);
            }
            return statistics;
        }

        [Fact]
        public void SimpleStatistics_DescribeTheAddedValues() {
            NZCBaseSSimpleStatistics statistics = Of(9, 2, 4, 4, 5, 4, 7, 5);

            Assert.Equal(8u, statistics.NumberOfValues);
            // The values sum to 40, so the mean is 5; the squared deviations sum to 32 and the
            // variance divides by n - 1 = 7; SEM is SD over the square root of 8.
            Assert.Equal(5, statistics.Mean, 10);
            Assert.Equal(32d / 7, statistics.Var, 10);
            Assert.Equal(Math.Sqrt(32d / 7), statistics.SD, 10);
            Assert.Equal(Math.Sqrt(32d / 7) / Math.Sqrt(8), statistics.SEM, 10);
            Assert.Equal(2, statistics.Min);
            Assert.Equal(9, statistics.Max);
            // Sorted 2,4,4,4,5,5,7,9: Q2 is (4+5)/2, and Q1 and Q3 are the medians of the two
            // halves, (4+4)/2 and (5+7)/2.
            Assert.Equal(4, statistics.Q1);
            Assert.Equal(4.5, statistics.Q2);
            Assert.Equal(6, statistics.Q3);
        }

        [Fact]
        public void FrequencyStatistics_CountEachValueAndTheTotal() {
            NZCBaseSFrequencyStatistics statistics = new NZCBaseSFrequencyStatistics();
            statistics.Add("wt");
            statistics.Add("mut");
            statistics.Add("wt");

            Assert.Equal(3u, statistics.NumberOfValues);
            Assert.Equal(2, statistics.GetNumberOfOccurrencesOf("wt"));
            Assert.Equal(1, statistics.GetNumberOfOccurrencesOf("mut"));
            // A string never added counts zero.
            Assert.Equal(0, statistics.GetNumberOfOccurrencesOf("het"));

            statistics.Initialize();
            Assert.Equal(0u, statistics.NumberOfValues);
            Assert.Equal(0, statistics.GetNumberOfOccurrencesOf("wt"));
        }

        [Fact]
        public void NaNValuesAreIgnoredAndAddWithACountAddsTheValueThatOften() {
            // NaN is skipped, alone or with a count; count 0 adds nothing and count 2 adds 3
            // twice, leaving 1, 3, 3 with mean 7/3.
            NZCBaseSSimpleStatistics statistics = Of(double.NaN, 1);
            statistics.Add(double.NaN, 3);
            statistics.Add(7, 0);
            statistics.Add(3, 2);

            Assert.Equal(3u, statistics.NumberOfValues);
            Assert.Equal(7d / 3, statistics.Mean, 10);
            Assert.Equal(3, statistics.Max);
        }

        [Fact]
        public void StatisticsAreNaNBelowTheirThresholds() {
            // An empty set gives NaN even for the mean; variance, SD and SEM need two values, and
            // quartiles need three.
            Assert.True(double.IsNaN(Of().Mean));

            NZCBaseSSimpleStatistics one = Of(4);
            Assert.Equal(4, one.Mean);
            Assert.True(double.IsNaN(one.Var));
            Assert.True(double.IsNaN(one.SD));
            Assert.True(double.IsNaN(one.SEM));

            NZCBaseSSimpleStatistics two = Of(2, 4);
            // For 2 and 4: variance (1+1)/1 = 2 and SEM sqrt(2)/sqrt(2) = 1.
            Assert.Equal(2, two.Var);
            Assert.Equal(1, two.SEM, 10);
            Assert.Equal(2, two.Min);
            Assert.Equal(4, two.Max);
            foreach (double dValue in new[] { two.Q1, two.Q2, two.Q3 }) {
                Assert.True(double.IsNaN(dValue));
            }
        }

        [Fact]
        public void QuartilesLeaveOutTheCentreOfAnOddCount() {
            NZCBaseSSimpleStatistics three = Of(3, 1, 2);
            // An odd count leaves the median out of both halves: 1,2,3 gives halves 1 and 3.
            Assert.Equal(new[] { 1d, 2d, 3d }, new[] { three.Q1, three.Q2, three.Q3 });

            NZCBaseSSimpleStatistics seven = Of(7, 6, 5, 4, 3, 2, 1);
            // 1 to 7: halves 1,2,3 and 5,6,7.
            Assert.Equal(new[] { 2d, 4d, 6d }, new[] { seven.Q1, seven.Q2, seven.Q3 });

            NZCBaseSSimpleStatistics eight = Of(8, 7, 6, 5, 4, 3, 2, 1);
            // 1 to 8 splits evenly into 1 to 4 and 5 to 8.
            Assert.Equal(new[] { 2.5, 4.5, 6.5 }, new[] { eight.Q1, eight.Q2, eight.Q3 });
        }

        [Fact]
        public void AddAfterAReadSortsAgain() {
            NZCBaseSSimpleStatistics statistics = Of(5, 1, 3);
            Assert.Equal(1, statistics.Min);

            // The new minimum must show after an earlier read sorted the values: 0,1,3,5 gives Q1
            // = (0+1)/2.
            statistics.Add(0);
            Assert.Equal(0, statistics.Min);
            Assert.Equal(0.5, statistics.Q1);
        }

        [Fact]
        public void RemoveTakesTheValueOutOfEveryStatistic() {
            NZCBaseSSimpleStatistics statistics = Of(1, 2, 3, 10);
            Assert.Equal(10, statistics.Max);

            // Leaves 1,2,3: mean 2, variance (1+0+1)/2 = 1, Q1 1 from the lower half and Q2 2.
            statistics.Remove(10);

            Assert.Equal(3u, statistics.NumberOfValues);
            Assert.Equal(2, statistics.Mean, 10);
            Assert.Equal(1, statistics.Var, 10);
            Assert.Equal(3, statistics.Max);
            Assert.Equal(1, statistics.Q1);
            Assert.Equal(2, statistics.Q2);
        }

        [Fact]
        public void InitializeForgetsAllValues() {
            NZCBaseSSimpleStatistics statistics = Of(1, 2, 3);
            statistics.Initialize();

            Assert.Equal(0u, statistics.NumberOfValues);
            Assert.True(double.IsNaN(statistics.Mean));
            // After Initialize even Max is NaN, and later adds start afresh.
            Assert.True(double.IsNaN(statistics.Max));

            statistics.Add(5, 3);
            Assert.Equal(5, statistics.Min);
        }
    }
}
