namespace Solridex.Core;

/// <summary>
/// Interface that defines the Visitor pattern.
/// </summary>
/// <typeparam name="T">The type to be visited</typeparam>
public interface IVisitor<T>
{
    /// <summary>
    /// Visits the specified entity using the generic entity.
    /// </summary>
    /// <param name="target">The target.</param>
    void Visit(T target);
}

/// <summary>
/// Helper interface that defines the simple Visitor pattern.
/// </summary>
/// <typeparam name="T">The type to be visited</typeparam>
/// <typeparam name="TOut">The output of the target visit</typeparam>
public interface IVisitor<T, out TOut>
{
    /// <summary>
    /// Visits the specified entity using the generic entity.
    /// </summary>
    /// <param name="target">The target.</param>
    /// <returns>The output of the visit</returns>
    TOut Visit(T target);
}

/// <summary>
/// Helper interface that defines the stateful Visitor pattern variant wherein the visiting object carries state
/// around the graph.
/// </summary>
/// <typeparam name="T">The type to be visited</typeparam>
/// <typeparam name="TState">The internal state of the implementing visitor</typeparam>
/// <typeparam name="TOut">The output of the target visit</typeparam>
public interface IVisitor<T, in TState, out TOut>
{
    /// <summary>
    /// Visits the specified target with the given state.
    /// </summary>
    /// <param name="target">The target.</param>
    /// <param name="state">The state.</param>
    /// <returns>The output of the visit</returns>
    TOut Visit(T target, TState state);
}
