using System;

namespace Solridex.Model.HeaderConfiguration
{
    /// <summary>
    /// Representation of piece of data with a corresponding data type
    /// </summary>
    public interface IData : IEquatable<IData>
    {
        /// <summary>
        /// Apply a visitor T which implements IDataVisitor<T> upon this data and return a value of type T
        /// </summary>
        /// <param name="visitor">An arbitrary visitor</param>
        /// <typeparam name="T">The visitor's return value type</typeparam>
        /// <returns>A value of type T</returns>
        T ApplyVisitor<T>(IDataVisitor<T> visitor);

        /// <summary>
        /// Apply a visitor T which implements IDataVisitor<TResult, TState> upon this data and return a value of type TResult with an accompanying state of type TState
        /// </summary>
        /// <param name="visitor">An arbitrary visitor</param>
        /// <param name="state">State to accompany the visitor</param>
        /// <typeparam name="TResult">The visitor's return value type</typeparam>
        /// <typeparam name="TState">The visitor's state type</typeparam>
        /// <returns>A value of type TResult</returns>
        TResult ApplyVisitor<TResult, TState>(IDataVisitor<TResult, TState> visitor, TState state);
    }
}
