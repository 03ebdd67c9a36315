using System;

namespace Solridex.Model.HeaderConfiguration
{
    /// <summary>
    /// Data representing an integer
    /// </summary>
    public class IntegerData : IData, IEquatable<IData>
    {
        /// <summary>
        /// Integer value
        /// </summary>
        public int? Data { get; set; }

        /// <summary>
        /// Apply a visitor T which implements IDataVisitor<T> upon this data and return a value of type T
        /// </summary>
        /// <param name="visitor">An arbitrary visitor</param>
        /// <typeparam name="T">The visitor's return value type</typeparam>
        /// <returns>A value of type T</returns>
        public T ApplyVisitor<T>(IDataVisitor<T> visitor)
        {
            // Resolves to the visitor's Visit(IntegerData) overload because this is statically
            // IntegerData. A null Data is still dispatched, and the visitor must handle it.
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
            // State is passed straight through. Each concrete data class needs its own copy of
            // this method so the correct overload is chosen.
            return visitor.Visit(this, state);
        }

        /// <summary>Indicates whether the current IData is equal to another IData of the same type.</summary>
        /// <param name="other">An IData to compare with this IData.</param>
        /// <returns>true if the current IData is equal to the other parameter; otherwise, false.</returns>
        public bool Equals(IData other) => other is IntegerData x ? x.Data == Data : false;
    }
}
