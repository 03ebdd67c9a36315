namespace Solridex.Core;

/// <summary>
/// Generic injection interface that defined behavior for reverse injections.
/// </summary>
/// <typeparam name="TSource">Source data type.</typeparam>
/// <typeparam name="TTarget">Target data type.</typeparam>
public interface IReversibleInjection<TSource, TTarget>
    : IInjection<TSource, TTarget>
{
    /// <summary>
    /// Tries to inject the target into the source.
    /// </summary>
    /// <param name="target">The object to be injected as the target.</param>
    /// <param name="source">The object that was mutated by target injection.</param>
    /// <returns>
    /// A boolean value representing whether the source was modified successfully.
    /// </returns>
    bool TryReverse(TTarget target, out TSource source);
}
