using System;

namespace Solridex.Model.HeaderConfiguration
{
    /// <summary>
    /// Data representing a time
    /// </summary>
    public class TimeData : IData, IEquatable<IData>
    {
        /// <summary>
        /// Time value
        /// </summary>
        public TimeSpan? Data { get; set; }

        /// <summary>
        /// Apply a visitor T which implements IDataVisitor<T> upon this data and return a value of type T
        /// </summary>
        /// <param name="visitor">An arbitrary visitor</param>
        /// <typeparam name="T">The visitor's return value type</typeparam>
        /// <returns>A value of type T</returns>
        public T ApplyVisitor<T>(IDataVisitor<T> visitor)
        {
            // Dispatches to Visit(TimeData). Data is a TimeSpan, so it is a duration and not tied
            // to any date or zone.
            return visitor.Visit(this);
        }

        /// <summary>
        /// Apply a visitor T which implements IDataVisitor<TResult, TState> upon this data and return a value of type TResult with an accompanying state of type TState
        /// </summary>
        /// <param name="visitor">An arbitrary visitor</param>
        /// <param name="state">State to accompany the visitor</param>
        /// <typeparam name="TResult">The visitor's return value type</typeparam>
        /// <typeparam name="TState">The visitor's state type</typeparam>
        /// <returns>A value of type TResult</returns>
        public TResult ApplyVisitor<TResult, TState>(IDataVisitor<TResult, TState> visitor, TState state)
        {
            // State-carrying dispatch to Visit(TimeData, state). The state object is not inspected
            // here.
            return visitor.Visit(this, state);
        }

        /// <summary>Indicates whether the current IData is equal to another IData of the same type.</summary>
        /// <param name="other">An IData to compare with this IData.</param>
        /// <returns>true if the current IData is equal to the other parameter; otherwise, false.</returns>
        public bool Equals(IData other) => other is TimeData x ? x.Data == Data : false;
    }
}
