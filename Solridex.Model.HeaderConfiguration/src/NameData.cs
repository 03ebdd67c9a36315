using System;

namespace Solridex.Model.HeaderConfiguration
{
    /// <summary>
    /// Data representing a person's name
    /// </summary>
    public class NameData : IData, IEquatable<IData>
    {
        /// <summary>
        /// Person's name prefix
        /// </summary>
        public string Prefix { get; set; }

        /// <summary>
        /// Person's first name
        /// </summary>
        public string First { get; set; }
        /// <summary>
        /// Person's middle name
        /// </summary>
        public string Middle { get; set; }

        /// <summary>
        /// Person's last name
        /// </summary>
        public string Last { get; set; }

        /// <summary>
        /// Person's name suffix
        /// </summary>
        public string Suffix { get; set; }

        /// <summary>
        /// Apply a visitor T which implements IDataVisitor<T> upon this data and return a value of type T
        /// </summary>
        /// <param name="visitor">An arbitrary visitor</param>
        /// <typeparam name="T">The visitor's return value type</typeparam>
        /// <returns>A value of type T</returns>
        public T ApplyVisitor<T>(IDataVisitor<T> visitor)
        {
            // Dispatches to Visit(NameData). All five name parts travel together, and any of them
            // may be null.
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
            // State-carrying dispatch to Visit(NameData, state). Each concrete class needs this
            // copy so the right overload is bound.
            return visitor.Visit(this, state);
        }

        /// <summary>Indicates whether the current IData is equal to another IData of the same type.</summary>
        /// <param name="other">An IData to compare with this IData.</param>
        /// <returns>true if the current IData is equal to the other parameter; otherwise, false.</returns>
        public bool Equals(IData other) => other is NameData x ? First == x.First && Last == x.Last && Middle == x.Middle && Prefix == x.Prefix && Suffix == x.Suffix : false;
    }
}
