using System;

namespace Solridex.Model.HeaderConfiguration
{
    /// <summary>
    /// Data representing a string of text
    /// </summary>
    public class TextData : IData, IEquatable<IData>
    {
        /// <summary>
        /// String of text
        /// </summary>
        public string Data { get; set; }

        /// <summary>
        /// Apply a visitor T which implements IDataVisitor<T> upon this data and return a value of type T
        /// </summary>
        /// <param name="visitor">An arbitrary visitor</param>
        /// <typeparam name="T">The visitor's return value type</typeparam>
        /// <returns>A value of type T</returns>
        public T ApplyVisitor<T>(IDataVisitor<T> visitor)
        {
            // Double dispatch: the static type of this is TextData, so the visitor's
            // Visit(TextData) overload is chosen at compile time. Moving this method to a base
            // class would break that overload choice.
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
            // Same double dispatch as the single-argument form. The state is handed through
            // unchanged, so one visitor instance can serve many calls with different state.
            return visitor.Visit(this, state);
        }

        /// <summary>Indicates whether the current IData is equal to another IData of the same type.</summary>
        /// <param name="other">An IData to compare with this IData.</param>
        /// <returns>true if the current IData is equal to the other parameter; otherwise, false.</returns>
        public bool Equals(IData other) => other is TextData x ? string.Equals(x.Data, Data) : false;
    }
}
