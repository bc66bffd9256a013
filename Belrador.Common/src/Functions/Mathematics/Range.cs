using System;
using System.Linq;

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

    /// <summary>
    /// Simple type safe range.
    /// </summary>
    /// <typeparam name="T">Type of range values.</typeparam>
    public class Range<T> where T : IComparable<T>
    {
        /// <summary>
        /// A range built with the parameterless constructor has min and max both at default(T). For
        /// double that is [0 - 0], which counts as valid.
        /// </summary>
        T _Max = default(T);
        T _Min = default(T);

        /// <summary>
        /// Initializes a new instance of the <see cref="Range&lt;T&gt;"/> class.
        /// </summary>
        public Range()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Range&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="min">The min.</param>
        /// <param name="max">The max.</param>
        public Range(T min, T max)
        {
            // Setting the values does not check their order. A reversed pair is stored as given
            // and reported through IsValid.
            this.Max = max;
            this.Min = min;
        }

        /// <summary>
        /// Gets the max.
        /// </summary>
        /// <value>The max.</value>
        public virtual T Max
        {
            get { return _Max; }
            protected set { _Max = value; }
        }

        /// <summary>
        /// Gets the min.
        /// </summary>
        /// <value>The min.</value>
        public virtual T Min
        {
            get { return _Min; }
            protected set { _Min = value; }
        }


        /// <summary>
        /// Contains the range.  
        /// Is this range completely within the target range.
        /// Specify whether to use inclusive endpoints ((2-5) is within (1-6)) or exclusive endpoints (2-5 is not within 1-5).
        /// </summary>
        /// <param name="range">The target range to check.</param>
        /// <param name="isInclusive">if set to <c>true</c> use inclusive endpoints for the test.</param>
        /// <returns></returns>
        public bool ContainsRange(Range<T> range, bool isInclusive)
        {
            // Every value of the argument must lie inside this range. Both ranges must be valid,
            // so a reversed range never contains or is contained.
            return this.IsValid() && range.IsValid() && this.ContainsValue(range.Min, isInclusive) && this.ContainsValue(range.Max, isInclusive);
        }

        /// <summary>
        /// Contains the value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="isInclusive">if set to <c>true</c> include the max and min.</param>
        /// <returns></returns>
        public bool ContainsValue(T value, bool isInclusive)
        {
            if (isInclusive)
            {
                // The endpoint test is delegated to Logical. The isInclusive flag decides whether
                // min and max themselves count as inside.
                return Logical.IsBetweenInclusive(value, Min, Max);
            }
            else
            {
                return Logical.IsBetweenExclusive(value, Min, Max);
            }
        }

        /// <summary>
        /// Determines whether is inside range.
        /// </summary>
        /// <param name="range">The range.</param>
        /// <param name="isInclusive">if set to <c>true</c> [is inclusive].</param>
        /// <returns></returns>
        public bool IsInsideRange(Range<T> range, bool isInclusive)
        {
            // The reverse of ContainsRange: this range must lie inside the argument.
            return this.IsValid() && range.IsValid() && range.ContainsValue(Min, isInclusive) && range.ContainsValue(Max, isInclusive);
        }

        /// <summary>
        /// Determines whether this instance is valid.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </returns>
        public bool IsValid()
        {
            // Min equal to Max is valid and describes a single point.
            return (Min.CompareTo(Max) <= 0);
        }

        /// <summary>
        /// Sets the max.
        /// </summary>
        /// <param name="value">The value.</param>
        public virtual void SetMax(T value)
        {
            this.Max = value;
        }

        /// <summary>
        /// Sets the min.
        /// </summary>
        /// <param name="value">The value.</param>
        public virtual void SetMin(T value)
        {
            this.Min = value;
        }

        /// <summary>
        /// Override the standard To string for debugging purposes.
        /// </summary>
        /// <returns>The string representing the object.</returns>
        public override string ToString()
        {
            return string.Format("[{0} - {1}]", Min, Max);
        }
    }
}
