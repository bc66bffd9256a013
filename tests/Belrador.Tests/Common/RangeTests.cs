/*
 * Checks the range type's containment tests. Endpoints count only when the test is inclusive, and
 * a reversed range never contains or fits anything.
 */
using Belrador.Common.Functions.Mathematics;
using Xunit;

namespace Belrador.Tests.Common
{
    public class RangeTests
    {
        /// <summary>
        /// As the temperature zone controller uses it: bounds set after construction, endpoints
        /// inside only when inclusive.
        /// </summary>
        [Theory]
        [InlineData(150.0, true, true)]
        [InlineData(150.0, false, false)]
        [InlineData(155.0, false, true)]
        [InlineData(160.1, true, false)]
        public void ContainsValue_honours_the_inclusive_flag(double value, bool isInclusive, bool expected)
        {
            var range = new Range();
            range.SetMin(150);
            range.SetMax(160);

            Assert.Equal(expected, range.ContainsValue(value, isInclusive));
        }

        [Theory]
        [InlineData(2, 5, 1, 6, false, true)]
        [InlineData(2, 5, 2, 5, false, false)]
        [InlineData(0, 7, 1, 6, true, false)]
        [InlineData(5, 2, 1, 6, true, false)]
        public void A_range_is_inside_another_only_when_both_are_valid_and_it_fits(double min, double max, double outerMin, double outerMax, bool isInclusive, bool expected)
        {
            var inner = new Range(min, max);
            var outer = new Range(outerMin, outerMax);

            Assert.Equal(expected, inner.IsInsideRange(outer, isInclusive));
            Assert.Equal(expected, outer.ContainsRange(inner, isInclusive));
        }

        [Fact]
        public void A_reversed_range_is_invalid_and_a_single_point_is_valid()
        {
            Assert.False(new Range(5, 2).IsValid());
            Assert.True(new Range(3, 3).IsValid());
        }
    }
}
