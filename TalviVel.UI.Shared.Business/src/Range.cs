/*
 * Holds two comparable bounds, checks that the lower does not exceed the upper, and tests
 * membership with both ends included.
 */
namespace TalviVel.UI.Shared.Business
{
    using System;

    public class Range<T> where T : IComparable<T>
    {
        public T Minimum { get; }

        public T Maximum { get; }

        public Range(T minimum, T maximum)
        {
            this.Minimum = minimum;
            this.Maximum = maximum;
        }

        public override string ToString()
        {
            return string.Format("[{0} - {1}]", this.Minimum, this.Maximum);
        }

        public bool IsValid()
        {
            return this.Minimum.CompareTo(this.Maximum) <= 0;
        }

        /// <summary>
        /// For [1 - 5], both 1 and 5 return true; an inverted range contains no value.
        /// </summary>
        public bool ContainsValue(T value)
        {
            return this.Minimum.CompareTo(value) <= 0 && value.CompareTo(this.Maximum) <= 0;
        }
    }
}
