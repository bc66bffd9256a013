using System;

namespace Belrador.Common.Functions.Mathematics
{
    /// <summary>
    /// Simple type safe double range.
    /// </summary>
    public class Range : Range<double>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Range"/> class.
        /// </summary>
        public Range() : base() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Range"/> class.
        /// </summary>
        /// <param name="min">The min.</param>
        /// <param name="max">The max.</param>
        public Range(double min, double max) :
            base(min, max)
        {

        }
    }
}
